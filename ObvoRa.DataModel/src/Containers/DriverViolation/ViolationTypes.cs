/*
 * Lists the violation kinds, each with an explicit integer value and a localized description taken
 * from the Resources class. The numbers run without gaps from 0 to 39 and do not depend on
 * declaration order, so existing members keep their values if lines are moved. Most description
 * keys are string literals made of ViolationTypes plus the member name. Unlike nameof, the
 * compiler does not check a literal, so renaming a resource entry will not break the build here.
 */
using ObvoRa.DataAccess.Attributes;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Containers.DriverViolation
{
    /// <summary>
    /// A new member takes the next unused number, 40; reusing a number would make two members share
    /// one integer value and compare equal.
    /// </summary>
    public enum ViolationTypes
    {
        /// <summary>
        /// Members 0 to 7 cover driving and rest time limits.
        /// </summary>
        [LocalizedDescription("ViolationTypesDrivingWithoutBreak", typeof (Resources))]
        DrivingWithoutBreak = 0,
        [LocalizedDescription("ViolationTypesOneWeekDrivingTime", typeof (Resources))]
        OneWeekDrivingTime = 1,
        [LocalizedDescription("ViolationTypesTwoWeekDrivingTime", typeof (Resources))]
        TwoWeekDrivingTime = 2,
        [LocalizedDescription("ViolationTypesDailyDrivingTime", typeof (Resources))]
        DailyDrivingTime = 3,
        /// <summary>
        /// The key keeps the member's spelling DailyRestToShort, so the resource entry must use
        /// that exact name.
        /// </summary>
        [LocalizedDescription("ViolationTypesDailyRestToShort", typeof (Resources))]
        DailyRestToShort = 4,
        [LocalizedDescription("ViolationTypesDailyRestReceivedTooLate", typeof (Resources))]
        DailyRestReceivedTooLate = 5,
        [LocalizedDescription("ViolationTypesWeekRestTime", typeof (Resources))]
        WeekRestTime = 6,
        [LocalizedDescription("ViolationTypesNoWeekRestRecompense", typeof (Resources))]
        NoWeekRestRecompense = 7,
        /// <summary>
        /// Members 8 to 22 concern tachograph chart contents such as names, registration, dates,
        /// odometer, times and places.
        /// </summary>
        [LocalizedDescription("ViolationTypesTachographChartSwitchViolation", typeof (Resources))]
        TachographChartSwitchViolation = 8,
        [LocalizedDescription("ViolationTypesTachographChartMultipleChartsUsed", typeof (Resources))]
        TachographChartMultipleChartsUsed = 9,
        [LocalizedDescription("ViolationTypesTachographChartDayExceededViolation", typeof (Resources))]
        TachographChartDayExceededViolation = 10,
        [LocalizedDescription("ViolationTypesTachographChartNotSupportedChart", typeof (Resources))]
        TachographChartNotSupportedChart = 11,
        [LocalizedDescription("ViolationTypesTachographChartDirtyChart", typeof (Resources))]
        TachographChartDirtyChart = 12,
        [LocalizedDescription("ViolationTypesTachographChartActivitiesPeriodViolation", typeof (Resources))]
        TachographChartActivitiesPeriodViolation = 13,
        [LocalizedDescription("ViolationTypesTachographChartNameOrSurnameViolation", typeof (Resources))]
        TachographChartNameOrSurnameViolation = 14,
        [LocalizedDescription("ViolationTypesTachographChartRegistrationNumberViolation", typeof (Resources))]
        TachographChartRegistrationNumberViolation = 15,
        [LocalizedDescription("ViolationTypesTachographChartStartDateViolation", typeof (Resources))]
        TachographChartStartDateViolation = 16,
        [LocalizedDescription("ViolationTypesTachographChartEndDateViolation", typeof (Resources))]
        TachographChartEndDateViolation = 17,
        [LocalizedDescription("ViolationTypesTachographChartOdometerStartViolation", typeof (Resources))]
        TachographChartOdometerStartViolation = 18,
        [LocalizedDescription("ViolationTypesTachographChartOdometerEndViolation", typeof (Resources))]
        TachographChartOdometerEndViolation = 19,
        [LocalizedDescription("ViolationTypesTachographChartTimeMismatchViolation", typeof (Resources))]
        TachographChartTimeMismatchViolation = 20,
        [LocalizedDescription("ViolationTypesTachographChartStartPlaceViolation", typeof (Resources))]
        TachographChartStartPlaceViolation = 21,
        [LocalizedDescription("ViolationTypesTachographChartEndPlaceViolation", typeof (Resources))]
        TachographChartEndPlaceViolation = 22,
        /// <summary>
        /// Members 23 to 25 are missing data cases; 25 is a value of its own, not 23 combined with
        /// 24, because the enum has no Flags attribute.
        /// </summary>
        [LocalizedDescription("ViolationTypesMissingDataStartEndPlaceViolation", typeof (Resources))]
        MissingDataStartEndPlaceViolation = 23,
        [LocalizedDescription("ViolationTypesMissingDataNoDataViolation", typeof (Resources))]
        MissingDataNoDataViolation = 24,
        [LocalizedDescription("ViolationTypesMissingDataStartEndPlaceNoDataViolation", typeof (Resources))]
        MissingDataStartEndPlaceNoDataViolation = 25,
        /// <summary>
        /// Members 26 to 29 cover night work, weekly rest distance, no-data activity and a missing
        /// manual entry place.
        /// </summary>
        [LocalizedDescription("ViolationTypesNightTimeWorkViolation", typeof (Resources))]
        NightTimeWorkViolation = 26,
        [LocalizedDescription("ViolationTypesWeekRestTimeDistance", typeof (Resources))]
        WeekRestTimeDistance = 27,
        [LocalizedDescription("ViolationTypesNoDataActivityViolation", typeof (Resources))]
        NoDataActivityViolation = 28,
        [LocalizedDescription("ViolationTypesMissingManualEntryPlaceViolation", typeof (Resources))]
        MissingManualEntryPlaceViolation = 29,
        /// <summary>
        /// Members 30 to 33 concern weekly and daily working time rather than driving time.
        /// </summary>
        [LocalizedDescription("ViolationTypesExtendedWeekWorkTimeExceededViolation", typeof (Resources))]
        ExtendedWeekWorkTimeExceededViolation = 30,
        [LocalizedDescription("ViolationTypesAverageWeekWorkTimeExceededViolation", typeof (Resources))]
        AverageWeekWorkTimeExceededViolation = 31,
        [LocalizedDescription("ViolationTypesDailyWorkingTimeWithoutBreak", typeof (Resources))]
        DailyWorkingTimeWithoutBreak = 32,
        [LocalizedDescription("ViolationTypesDailyWorkingTimeWithTooShortBreak", typeof (Resources))]
        DailyWorkingTimeWithTooShortBreak = 33,
        [LocalizedDescription("ViolationTypesManualDrivingViolation", typeof (Resources))]
        ManualDrivingViolation = 34,
        /// <summary>
        /// Members 35 to 37 extend the tachograph chart group but come after the working time
        /// members, so a range check cannot treat the chart values as one contiguous block.
        /// </summary>
        [LocalizedDescription("ViolationTypesTachographChartMissingActivitiesViolation", typeof (Resources))]
        TachographChartMissingActivitiesViolation = 35,
        [LocalizedDescription("ViolationTypesTachographChartEndCountryViolation", typeof (Resources))]
        TachographChartEndCountryViolation = 36,
        [LocalizedDescription("ViolationTypesTachographChartStartCountryViolation", typeof (Resources))]
        TachographChartStartCountryViolation = 37,
        /// <summary>
        /// The last two keys drop the ViolationTypes prefix, so their resource entries use the bare
        /// member names.
        /// </summary>
        [LocalizedDescription("NoHomeReturnViolation", typeof (Resources))]
        NoHomeReturnViolation = 38,
        [LocalizedDescription("InvalidFerryTrainViolation", typeof (Resources))]
        InvalidFerryTrainViolation = 39
    }
}
