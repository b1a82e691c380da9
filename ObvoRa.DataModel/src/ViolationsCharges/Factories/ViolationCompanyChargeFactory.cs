/*
 * Builds the company-side charge table that the base factory's CreateCharge reads. The constructor
 * registers each violation type with one or more creator functions, each tagged with the date from
 * which it applies. For a given violation, CreateCharge sorts that type's entries by date, newest
 * first, and invokes the first entry whose date is not after ViolationStartTime. If the type has
 * no entry, or no entry's date is early enough, it falls back to DefaultViolationCharge.
 * Registration order therefore matters only for entries with the same date: LINQ ordering is
 * stable, so the earlier registration of the two wins.
 */
using System;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.CompanyCharges;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.Factories
{
    public class ViolationCompanyChargeFactory : ViolationChargeBaseFactory
    {
        /// <summary>
        /// combinePenalties is stored by the base class and copied onto every charge CreateCharge
        /// returns. All registrations happen here, so the table is complete before any lookup. Each
        /// lambda builds a new instance, so the charge that CreateCharge fills in with its
        /// violation is never shared between calls.
        /// </summary>
        public ViolationCompanyChargeFactory(bool combinePenalties)
            : base(combinePenalties)
        {
            // NightTimeWorkViolation has only this entry and the one registered after
            // FirstAmountsChangeDate, with no DateTime.MinValue entry. Of the two, the later date
            // that is not after the violation's start picks the class. A violation starting before
            // both dates gets the default charge.
            Register(typeof(NightTimeWorkViolation), () => new NightTimeWorkViolationCompanyCharge_02_2022(), 
                ViolationAmountsChangesHistory.ViolationsUpdateFebruary2022);
            // InvalidFerryTrainViolation and NoHomeReturnViolation each have only this single
            // dated entry. Violations that start before ViolationWeightsChange fall through to
            // DefaultViolationCharge.
            Register(typeof(InvalidFerryTrainViolation), () => new InvalidFerryTrainViolationCompanyCharge(), 
                ViolationAmountsChangesHistory.ViolationWeightsChange);
            Register(typeof(NoHomeReturnViolation), () => new NoHomeReturnViolationCompanyCharge(), 
                ViolationAmountsChangesHistory.ViolationWeightsChange);

            // These two types also get FirstAmountsChangeDate entries further down, but no
            // DateTime.MinValue entry. Once both dates have passed, the later of the two decides
            // the class. Before the earlier one, the default charge applies.
            Register(typeof(ExtendedWeekWorkTimeExceededViolation), () => new ExtendedWeekWorkTimeExceededViolationAfterFirstChangeCompanyCharge_01_2020(),
                new DateTime(2020, 1, 1));
            Register(typeof(AverageWeekWorkTimeExceededViolation), () => new AverageWeekWorkTimeExceededViolationAfterFirstChangeCompanyCharge_01_2020(),
                new DateTime(2020, 1, 1));

            // Paired with the DateTime.MinValue entry registered later, so every start time
            // matches something. Example: a violation starting before FirstAmountsChangeDate sorts
            // as [FirstAmountsChangeDate, MinValue]. The first entry fails the date test, and the
            // MinValue entry is taken.
            Register(typeof(DailyDrivingTimeViolation), () => new 
                DailyDrivingTimeViolationAfterFirstChangeCompanyCharge(), ViolationAmountsChangesHistory.FirstAmountsChangeDate);

            Register(typeof(NightTimeWorkViolation), () => new NightTimeWorkViolationAfterFirstChangeCompanyCharge(),
                ViolationAmountsChangesHistory.FirstAmountsChangeDate);

            Register(typeof(DrivingWithoutBreakViolation), () => new DrivingWithoutBreakViolationAfterFirstChangeCompnyCharge(),
                ViolationAmountsChangesHistory.FirstAmountsChangeDate);

            Register(typeof(OneWeekDrivingTimeViolation), () => new OneWeekDrivingTimeViolationAfterFirstChangeCompanyCharge(),
                ViolationAmountsChangesHistory.FirstAmountsChangeDate);

            Register(typeof(TwoWeekDrivingTimeViolation), () => new TwoWeekDrivingTimeViolationAfterFirstChangeCompanyCharge(),
                ViolationAmountsChangesHistory.FirstAmountsChangeDate);

            Register(typeof(DailyRestToShortViolation), () => new DailyRestToShortViolationAfterFirstChangeCompanyCharge(),
                ViolationAmountsChangesHistory.FirstAmountsChangeDate);

            // From FirstAmountsChangeDate on, DayliRestReceivedTooLateViolation uses the same
            // class as DailyRestToShortViolation. Before that date, its own
            // DailyRestReceivedTooLateViolationCompanyCharge applies through its DateTime.MinValue
            // entry.
            Register(typeof(DayliRestReceivedTooLateViolation), () => new DailyRestToShortViolationAfterFirstChangeCompanyCharge(),
                ViolationAmountsChangesHistory.FirstAmountsChangeDate);

            Register(typeof(NoWeekRestRecompenseViolation), () => new NoWeekRestRecompeseViolationAfterFirstChangeCompanyCharge(),
                ViolationAmountsChangesHistory.FirstAmountsChangeDate);

            Register(typeof(WeekRestTimeViolation), () => new WeekRestTimeViolationAfterFirstChangeCompanyCharge(),
                ViolationAmountsChangesHistory.FirstAmountsChangeDate);

            Register(typeof(WeekRestTimeDistanceViolation), () => new WeekRestTimeDistanceViolationAfterFirstChangeCompanyCharge(),
                ViolationAmountsChangesHistory.FirstAmountsChangeDate);

            // NoDataActivityViolation and MissingManualEntryPlaceViolation share one class and
            // have no earlier entry. Violations that start before FirstAmountsChangeDate get the
            // default charge.
            Register(typeof(NoDataActivityViolation), () => new NoDataActivityViolationAfterFirstChangeCompanyCharge(),
               ViolationAmountsChangesHistory.FirstAmountsChangeDate);

            Register(typeof(MissingManualEntryPlaceViolation), () => new NoDataActivityViolationAfterFirstChangeCompanyCharge(),
                ViolationAmountsChangesHistory.FirstAmountsChangeDate);

            Register(typeof(ExtendedWeekWorkTimeExceededViolation), () => new ExtendedWeekWorkTimeExceededViolationAfterFirstChangeCompanyCharge(),
                ViolationAmountsChangesHistory.FirstAmountsChangeDate);

            Register(typeof(AverageWeekWorkTimeExceededViolation), () => new AverageWeekWorkTimeExceededViolationAfterFirstChangeCompanyCharge(),
                ViolationAmountsChangesHistory.FirstAmountsChangeDate);

            // DateTime.MinValue equals the base Register's default start date and passes the date
            // test for any start time. These entries therefore cover every violation older than
            // the type's dated entries.
            Register(typeof(DailyDrivingTimeViolation), () => new DailyDrivingTimeViolationCompanyCharge(),
                DateTime.MinValue);
            Register(typeof(DayliRestReceivedTooLateViolation), () => new DailyRestReceivedTooLateViolationCompanyCharge(),
                DateTime.MinValue);
            Register(typeof(DailyRestToShortViolation), () => new DailyRestToShortViolationCompanyCharge(),
                DateTime.MinValue);
            Register(typeof(DrivingWithoutBreakViolation), () => new DrivingWithoutBreakViolationCompanyCharge(),
                DateTime.MinValue);
            Register(typeof(OneWeekDrivingTimeViolation), () => new OneWeekDrivingTimeViolationCompanyCharge(),
                DateTime.MinValue);
            Register(typeof(TwoWeekDrivingTimeViolation), () => new TwoWeekDrivingTimeViolationCompanyCharge(),
                DateTime.MinValue);
            Register(typeof(WeekRestTimeViolation), () => new WeekRestTimeViolationCompanyCharge(),
                DateTime.MinValue);
            // WeekRestTimeDistanceViolation uses the WeekRestTimeViolation class for the period
            // before FirstAmountsChangeDate. After that date, its own first-change class applies.
            Register(typeof(WeekRestTimeDistanceViolation), () => new WeekRestTimeViolationCompanyCharge(),
                DateTime.MinValue);
            Register(typeof(NoWeekRestRecompenseViolation), () => new NoWeekRestRecompenseViolationCompanyCharge(),
               DateTime.MinValue);
            // From here on, most types have only a DateTime.MinValue entry. These types get the
            // same class regardless of when the violation started.
            Register(typeof(DailyWorkingTimeWithoutBreakViolation), () => new DailyWorkingTimeWithoutBreakViolationCompanyCharge(),
                DateTime.MinValue);
            Register(typeof(TachographChartSwitchViolation), () => new TachographChartSwitchViolationCompanyCharge(),
                DateTime.MinValue);
            Register(typeof(TachographChartMultipleChartsUsed), () => new TachographChartMultipleChartsUsedCompanyCharge(),
                DateTime.MinValue);
            Register(typeof(TachographChartDayExceededViolation), () => new TachographChartDayExceededViolationCompanyCharge(),
                DateTime.MinValue);
            Register(typeof(TachographChartNotSupportedChart), ()=> new TachographChartNotSupportedChartCompanyCharge(), 
                DateTime.MinValue);
            Register(typeof(TachographChartDirtyChart), ()=> new TachographChartDirtyChartCompanyCharge(),
                DateTime.MinValue);
            Register(typeof(TachographChartActivitiesPeriodViolation), () => new TachographChartActivitiesPeriodViolationCompanyCharge(), 
                DateTime.MinValue);
            Register(typeof(TachographChartNameOrSurnameViolation), () => new TachographChartNameOrSurnameViolationCompanyCharge(), 
                DateTime.MinValue);
            Register(typeof(TachographChartRegistrationNumberViolation), ()=> new TachographChartRegistrationNumberViolationCompanyCharge(), 
                DateTime.MinValue);
            Register(typeof(TachographChartStartDateViolation), ()=> new TachographChartStartDateViolationCompanyCharge(), 
                DateTime.MinValue);
            Register(typeof(TachographChartEndDateViolation), () => new TachographChartEndDateViolationCompanyCharge(), 
                DateTime.MinValue);
            Register(typeof(TachographChartOdometerStartViolation), () => new TachographChartOdometerStartViolationCompanyCharge(), 
                DateTime.MinValue);
            Register(typeof(TachographChartOdometerEndViolation), () => new TachographChartOdometerEndViolationCompanyCharge(), 
                DateTime.MinValue);
            Register(typeof(TachographChartTimeMismatchViolation), () => new TachographChartTimeMismatchViolationCompanyCharge(), 
                DateTime.MinValue);
            Register(typeof(TachographChartStartPlaceViolation), () => new TachographChartStartPlaceViolationCompanyCharge(), 
                DateTime.MinValue);
            Register(typeof(TachographChartEndPlaceViolation), () => new TachographChartEndPlaceViolationCompanyCharge(), 
                DateTime.MinValue);
            // The start-country, end-country and missing-activities violations all reuse the
            // end-place charge class. Like the others around them, they have no dated entries.
            Register(typeof(TachographChartStartCountryViolation), () => new TachographChartEndPlaceViolationCompanyCharge(), 
                DateTime.MinValue);
            Register(typeof(TachographChartEndCountryViolation), () => new TachographChartEndPlaceViolationCompanyCharge(), 
                DateTime.MinValue);
            Register(typeof(TachographChartMissingActivitiesViolation), () => new TachographChartEndPlaceViolationCompanyCharge(), 
                DateTime.MinValue);
        }
    }
}
