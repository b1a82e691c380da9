/*
 * Builds a fixed-amount summary row that copies the night-hours work amount from the timesheet's
 * additional amounts. The value is taken once, in the constructor.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class NightWorkSummaryAmountComponent : TimesheetAmountComponentBase
    {
        public NightWorkSummaryAmountComponent(TimesheetAmounts amounts) : base(CreateRate(amounts), TimesheetAmountCalculationUnitType.Fixed)
        {
        }

        public override string EventName => string.Empty;

        public override int OrderIndex => 8;

        public override TimesheetAmountComponentType AmountComponentType => TimesheetAmountComponentType.NightWorkSummary;

        private static ITimesheetRate CreateRate(TimesheetAmounts amounts)
        {
            decimal value = 0.0M;

            // If no night-hours component exists, the lookup gives null and the rate is a constant
            // 0. Later changes to that component do not reach this summary.
            if (amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetNightHoursWorkAmountComponent>() != null) value += amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetNightHoursWorkAmountComponent>().Amount;

            return new TimesheetConstRate(value);
        }
    }
}
