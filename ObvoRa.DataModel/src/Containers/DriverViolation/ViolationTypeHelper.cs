/*
 * Turns a violation object into its ViolationTypes value by testing its runtime type against known
 * violation classes in a fixed order. Most tests use is, which also matches subclasses, so a
 * derived class is always tested before its base. The three week-rest classes are compared by
 * exact type instead. An object that matches no test, whatever its type, comes back as
 * DailyDrivingTime.
 */
using ObvoRa.DataModel.Containers.DriverViolation;

namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public static class ViolationTypeHelper
    {
        /// <summary>
        /// violation must not be null. Null fails every is test and then throws at the first
        /// GetType call, on the WeekRestTimeViolation check.
        /// </summary>
        public static ViolationTypes GetViolationType( object violation)
        {
            // This is the result for unmatched input. An object of any class not listed below,
            // such as a plain string, returns DailyDrivingTime, the same value the explicit
            // DailyDrivingTimeViolation test yields.
            var result = ViolationTypes.DailyDrivingTime;
            // Order matters here. DayliRestReceivedTooLateViolation derives from
            // DailyRestToShortViolation, and DailyWorkingTimeWithTooShortBreak derives from
            // DailyWorkingTimeWithoutBreakViolation, so each derived test comes first; swapping
            // them would report a too-late rest as DailyRestToShort. WeekRestTimeDistanceViolation
            // and NoWeekRestRecompenseViolation both derive from WeekRestTimeViolation, so those
            // three use exact GetType comparison and keep separate values. A further subclass of
            // any of those three matches none of them and gets the default. When adding a class,
            // place it above any class it derives from.
            if (violation is DrivingWithoutBreakViolation)
                result = ViolationTypes.DrivingWithoutBreak;
            else if (violation is OneWeekDrivingTimeViolation)
                result = ViolationTypes.OneWeekDrivingTime;
            else if (violation is TwoWeekDrivingTimeViolation)
                result = ViolationTypes.TwoWeekDrivingTime;
            else if (violation is DailyDrivingTimeViolation)
                result = ViolationTypes.DailyDrivingTime;
            else if (violation is DayliRestReceivedTooLateViolation)
                result = ViolationTypes.DailyRestReceivedTooLate;
            else if (violation is DailyRestToShortViolation)
                result = ViolationTypes.DailyRestToShort;
            else if (violation.GetType() == typeof(WeekRestTimeViolation))
                result = ViolationTypes.WeekRestTime;
            else if (violation.GetType() == typeof(WeekRestTimeDistanceViolation))
                result = ViolationTypes.WeekRestTimeDistance;
            else if (violation.GetType() == typeof(NoWeekRestRecompenseViolation))
                result = ViolationTypes.NoWeekRestRecompense;
            else if (violation is DailyWorkingTimeWithTooShortBreak)
                result = ViolationTypes.DailyWorkingTimeWithTooShortBreak;
            else if (violation is DailyWorkingTimeWithoutBreakViolation)
                result = ViolationTypes.DailyWorkingTimeWithoutBreak;
            else if (violation is TachographChartSwitchViolation)
                result = ViolationTypes.TachographChartSwitchViolation;
            else if (violation is TachographChartMultipleChartsUsed)
                result = ViolationTypes.TachographChartMultipleChartsUsed;
            else if (violation is TachographChartDayExceededViolation)
                result = ViolationTypes.TachographChartDayExceededViolation;
            else if (violation is TachographChartNotSupportedChart)
                result = ViolationTypes.TachographChartNotSupportedChart;
            else if (violation is TachographChartDirtyChart)
                result = ViolationTypes.TachographChartDirtyChart;
            else if (violation is TachographChartActivitiesPeriodViolation)
                result = ViolationTypes.TachographChartActivitiesPeriodViolation;
            else if (violation is TachographChartNameOrSurnameViolation)
                result = ViolationTypes.TachographChartNameOrSurnameViolation;
            else if (violation is TachographChartRegistrationNumberViolation)
                result = ViolationTypes.TachographChartRegistrationNumberViolation;
            else if (violation is TachographChartStartDateViolation)
                result = ViolationTypes.TachographChartStartDateViolation;
            else if (violation is TachographChartEndDateViolation)
                result = ViolationTypes.TachographChartEndDateViolation;
            else if (violation is TachographChartOdometerStartViolation)
                result = ViolationTypes.TachographChartOdometerStartViolation;
            else if (violation is TachographChartOdometerEndViolation)
                result = ViolationTypes.TachographChartOdometerEndViolation;
            else if (violation is TachographChartTimeMismatchViolation)
                result = ViolationTypes.TachographChartTimeMismatchViolation;
            else if (violation is TachographChartStartPlaceViolation)
                result = ViolationTypes.TachographChartStartPlaceViolation;
            else if (violation is TachographChartEndPlaceViolation)
                result = ViolationTypes.TachographChartEndPlaceViolation;
            else if (violation is MissingDataStartEndPlaceViolation)
                result = ViolationTypes.MissingDataStartEndPlaceViolation;
            else if (violation is MissingDataNoDataViolation)
                result = ViolationTypes.MissingDataNoDataViolation;
            else if (violation is MissingDataStartEndPlaceNoDataViolation)
                result = ViolationTypes.MissingDataStartEndPlaceNoDataViolation;
            else if (violation is NightTimeWorkViolation)
                result = ViolationTypes.NightTimeWorkViolation;
            else if (violation is NoDataActivityViolation)
                result = ViolationTypes.NoDataActivityViolation;
            else if (violation is MissingManualEntryPlaceViolation)
                result = ViolationTypes.MissingManualEntryPlaceViolation;
            else if (violation is ExtendedWeekWorkTimeExceededViolation)
                result = ViolationTypes.ExtendedWeekWorkTimeExceededViolation;
            else if (violation is AverageWeekWorkTimeExceededViolation)
                result = ViolationTypes.AverageWeekWorkTimeExceededViolation;
            else if (violation is ManualDrivingViolation)
                result = ViolationTypes.ManualDrivingViolation;
            else if (violation is TachographChartStartCountryViolation)
                result = ViolationTypes.TachographChartStartCountryViolation;
            else if (violation is TachographChartEndCountryViolation)
                result = ViolationTypes.TachographChartEndCountryViolation;
            else if (violation is TachographChartMissingActivitiesViolation)
                result = ViolationTypes.TachographChartMissingActivitiesViolation;
            else if (violation is NoHomeReturnViolation)
                result = ViolationTypes.NoHomeReturnViolation;
            else if (violation is InvalidFerryTrainViolation)
                result = ViolationTypes.InvalidFerryTrainViolation;

            // The first matching test in the chain decides the single value returned.
            return result;
        }
    }
}
