/*
 * Builds a fixed-amount summary row that adds up the two duty amounts already calculated for the
 * timesheet. The total is worked out once, in the constructor, from the additional amounts in the
 * TimesheetAmounts passed in. So those duty components must be in place before this summary is
 * created.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class DutySummaryAmountComponent : TimesheetAmountComponentBase
    {
        public DutySummaryAmountComponent(TimesheetAmounts amounts) : base(CreateRate(amounts), TimesheetAmountCalculationUnitType.Fixed)
        {
        }

        public override string EventName => string.Empty;

        public override int OrderIndex => 2;

        public override TimesheetAmountComponentType AmountComponentType => TimesheetAmountComponentType.DutySummary;

        private static ITimesheetRate CreateRate(TimesheetAmounts amounts)
        {
            decimal value = 0.0M;

            // A lookup that returns null adds nothing, so a missing duty type counts as zero. For
            // example, a duty-100 amount of 120 and a duty-50 amount of 60 give 180. If only
            // duty-100 exists, the total is 120.
            if(amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetDuty100AmountComponent>() != null) value += amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetDuty100AmountComponent>().Amount;
            if(amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetDuty50AmountComponent>() != null) value += amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetDuty50AmountComponent>().Amount;

            return new TimesheetConstRate(value);
        }
    }
}
