/*
 * Builds a fixed-amount summary row that copies the EU work-to-pay amount from the timesheet's
 * additional amounts. The value is frozen when the object is built.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class EuToPaySummaryAmountComponent : TimesheetAmountComponentBase
    {
        public EuToPaySummaryAmountComponent(TimesheetAmounts amounts)
            : base(CreateRate(amounts), TimesheetAmountCalculationUnitType.Fixed)
        { }

        public override string EventName => string.Empty;

        public override int OrderIndex => 2;

        public override TimesheetAmountComponentType AmountComponentType => TimesheetAmountComponentType.EuToPaySummary;

        private static ITimesheetRate CreateRate(TimesheetAmounts amounts)
        {
            decimal value = 0.0M;

            // When the lookup returns null, the summary stays at 0. Otherwise it takes the
            // component's Amount as it was at construction time.
            if (amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetEuWorkToPayAmountComponent>() != null)
                value += amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetEuWorkToPayAmountComponent>().Amount;

            return new TimesheetConstRate(value);
        }
    }
}
