/*
 * Builds the table that maps each driver violation type to a lambda that constructs the charge
 * pricing it, and passes combinePenalties on to ViolationChargeBaseFactory. Eleven registrations
 * carry ViolationAmountsChangesHistory.FirstAmountsChangeDate and twenty-five carry no date. Eight
 * violation types therefore have two entries: a dated AfterFirstChange charge and a dateless one.
 * ViolationChargeBaseFactory decides which entry a lookup uses. Several charge classes serve more
 * than one violation type. The tachograph types have dateless entries only, and several of those
 * charges switch symbol and weight on that same date themselves.
 */
using ObvoRa.DataModel.ViolationsCharges.DriverCharges;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.Factories
{
    public class ViolationDriverChargeFactory : ViolationChargeBaseFactory
    {
        /// <summary>
        /// combinePenalties goes only to the base constructor here. Each lambda builds a new charge
        /// whose CombinePenalties starts false and whose Violation starts null, so Violation must
        /// be assigned before the charge is priced.
        /// </summary>
        public ViolationDriverChargeFactory(bool combinePenalties) : base(combinePenalties)
        {
            // Each dated entry pairs a type with FirstAmountsChangeDate, the same date the
            // tachograph charges compare ViolationStartTime against.
            Register(typeof(Containers.DriverViolation.DailyDrivingTimeViolation),
                () => new DailyDrivingTimeViolationAfterFirstChangeDriverCharge(),
                ViolationAmountsChangesHistory.FirstAmountsChangeDate);

            Register(typeof(Containers.DriverViolation.DrivingWithoutBreakViolation),
                () => new DrivingWithoutBreakViolationAfterFirstChangeDriverCharge(),
                ViolationAmountsChangesHistory.FirstAmountsChangeDate);

            Register(typeof(Containers.DriverViolation.DailyRestToShortViolation),
                () => new DailyRestToShortViolationAfterFirstChangeDriverCharge(),
                ViolationAmountsChangesHistory.FirstAmountsChangeDate);

            // A daily rest received too late reuses the too-short rest charge, so it gets symbol
            // "5.3." and the same hourly pricing. Its dateless entry below uses a separate class.
            Register(typeof(Containers.DriverViolation.DayliRestReceivedTooLateViolation),
                () => new DailyRestToShortViolationAfterFirstChangeDriverCharge(),
                ViolationAmountsChangesHistory.FirstAmountsChangeDate);

            Register(typeof(Containers.DriverViolation.WeekRestTimeViolation),
               () => new WeekRestTimeViolationAfterFirstChangeDriverCharge(),
               ViolationAmountsChangesHistory.FirstAmountsChangeDate);

            // Dated week rest distance violations get their own charge class, while the dateless
            // entry further down reuses WeekRestTimeViolationDriverCharge.
            Register(typeof(Containers.DriverViolation.WeekRestTimeDistanceViolation),
                () => new WeekRestTimeDistanceViolationAfterFirstChangeDriverCharge(),
                ViolationAmountsChangesHistory.FirstAmountsChangeDate);

            // No week rest recompense shares the week rest charge here. Its dateless entry uses
            // NoWeekRestRecompenseViolationDriverCharge, which inherits everything from
            // WeekRestTimeViolationDriverCharge.
            Register(typeof(Containers.DriverViolation.NoWeekRestRecompenseViolation),
                () => new WeekRestTimeViolationAfterFirstChangeDriverCharge(),
                ViolationAmountsChangesHistory.FirstAmountsChangeDate);

            Register(typeof(Containers.DriverViolation.OneWeekDrivingTimeViolation),
                () => new OneWeekDrivingTimeViolationAfterFirstChangeDriverCharge(),
                ViolationAmountsChangesHistory.FirstAmountsChangeDate);

            // The three MissingData types have dated entries only, and all of them are priced at a
            // flat 100 with symbol "7.12" and BPN weight.
            Register(typeof(Containers.DriverViolation.MissingDataStartEndPlaceViolation),
                () => new StartEndPlaceViolationAfterFirstChangeCompanyCharge(),
                ViolationAmountsChangesHistory.FirstAmountsChangeDate);

            Register(typeof(Containers.DriverViolation.MissingDataNoDataViolation),
                () => new StartEndPlaceViolationAfterFirstChangeCompanyCharge(),
                ViolationAmountsChangesHistory.FirstAmountsChangeDate);

            Register(typeof(Containers.DriverViolation.MissingDataStartEndPlaceNoDataViolation),
                () => new StartEndPlaceViolationAfterFirstChangeCompanyCharge(),
                ViolationAmountsChangesHistory.FirstAmountsChangeDate);

            //--------------
            // All
            //--------------
            Register(typeof(Containers.DriverViolation.DailyDrivingTimeViolation),
                () => new DailyDrivingTimeViolationDriverCharge());

            // The dateless entries register again all eight time-rule types that have dated
            // entries above. They sit beside types that have no dated entry at all.
            Register(typeof(Containers.DriverViolation.DayliRestReceivedTooLateViolation),
                () => new DailyRestReceivedTooLateViolationDriverCharge());

            Register(typeof(Containers.DriverViolation.DailyRestToShortViolation),
                () => new DailyRestToShortViolationDriverCharge());

            Register(typeof(Containers.DriverViolation.DrivingWithoutBreakViolation),
                () => new DrivingWithoutBreakViolationDriverCharge());

            Register(typeof(Containers.DriverViolation.OneWeekDrivingTimeViolation),
                () => new OneWeekDrivingTimeViolationDriverCharge());

            // The two-week driving time violation has only this dateless entry, unlike the
            // one-week type.
            Register(typeof(Containers.DriverViolation.TwoWeekDrivingTimeViolation),
                () => new TwoWeekDrivingTimeViolationDriverCharge());

            Register(typeof(Containers.DriverViolation.WeekRestTimeViolation),
                () => new WeekRestTimeViolationDriverCharge());

            Register(typeof(Containers.DriverViolation.WeekRestTimeDistanceViolation),
                () => new WeekRestTimeViolationDriverCharge());

            Register(typeof(Containers.DriverViolation.NoWeekRestRecompenseViolation),
                () => new NoWeekRestRecompenseViolationDriverCharge());

            // This violation type is registered but is always priced at zero with symbol "-".
            Register(typeof(Containers.DriverViolation.DailyWorkingTimeWithoutBreakViolation),
                () => new DailyWorkingTimeWithoutBreakViolationDriverCharge());

            // From here the tachograph chart types get one dateless entry each. Several of their
            // charges pick the old or new symbol and weight from ViolationStartTime themselves.
            Register(typeof(Containers.DriverViolation.TachographChartSwitchViolation),
                () => new TachographChartSwitchViolationDriverCharge());

            Register(typeof(Containers.DriverViolation.TachographChartMultipleChartsUsed),
                () => new TachographChartMultipleChartsUsedDriverCharge());

            Register(typeof(Containers.DriverViolation.TachographChartDayExceededViolation),
                () => new TachographChartDayExceededViolationDriverCharge());

            // The not-supported and dirty chart charges are priced at 200, double the multiple
            // charts and day exceeded charges.
            Register(typeof(Containers.DriverViolation.TachographChartNotSupportedChart),
                () => new TachographChartNotSupportedChartDriverCharge());

            Register(typeof(Containers.DriverViolation.TachographChartDirtyChart),
                () => new TachographChartDirtyChartDriverCharge());

            Register(typeof(Containers.DriverViolation.TachographChartActivitiesPeriodViolation),
                () => new TachographChartActivitiesPeriodViolationDriverCharge());

            // The name or surname, odometer start, odometer end and end place charges are all
            // priced at 50 under "7.11" or "13.15.".
            Register(typeof(Containers.DriverViolation.TachographChartNameOrSurnameViolation),
                () => new TachographChartNameOrSurnameViolationDriverCharge());

            Register(typeof(Containers.DriverViolation.TachographChartRegistrationNumberViolation),
              () => new TachographChartRegistrationNumberViolationDriverCharge());

            Register(typeof(Containers.DriverViolation.TachographChartStartDateViolation),
                () => new TachographChartStartDateViolationDriverCharge());

            Register(typeof(Containers.DriverViolation.TachographChartEndDateViolation),
                () => new TachographChartEndDateViolationDriverCharge());

            Register(typeof(Containers.DriverViolation.TachographChartOdometerStartViolation),
                () => new TachographChartOdometerStartViolationDriverCharge());

            Register(typeof(Containers.DriverViolation.TachographChartOdometerEndViolation),
                () => new TachographChartOdometerEndViolationDriverCharge());

            Register(typeof(Containers.DriverViolation.TachographChartTimeMismatchViolation),
                () => new TachographChartTimeMismatchViolationDriverCharge());

            Register(typeof(Containers.DriverViolation.TachographChartStartPlaceViolation),
                () => new TachographChartStartPlaceViolationDriverCharge());

            Register(typeof(Containers.DriverViolation.TachographChartEndPlaceViolation),
                () => new TachographChartEndPlaceViolationDriverCharge());
        }
    }
}
