/*
 * Builds one fixed-amount overtime summary by adding many already-calculated amounts. These are
 * the over-plan amount, the overtime amounts with and without addition, the addition-for-overtime
 * amounts, week overtime and Sunday or holiday work, all from the current additional amounts. It
 * also adds the not-returned overtime additions from every date in the unsettled amounts of
 * previous months. The sum is fixed at construction into a constant rate, so every source
 * component must already hold its final Amount.
 */
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class OvertimeSummaryAmountComponent : TimesheetAmountComponentBase
    {
        public OvertimeSummaryAmountComponent(TimesheetAmounts amounts) : base(CreateRate(amounts), TimesheetAmountCalculationUnitType.Fixed)
        {
        }

        public override string EventName => string.Empty;

        public override int OrderIndex => 101;

        public override TimesheetAmountComponentType AmountComponentType => TimesheetAmountComponentType.OvertimeSummary;

        /// <summary>
        /// Each single-instance lookup is guarded by a null check, so absent types add zero. A
        /// maintainer adding a new overtime kind must add its own line here, or it will be left out
        /// of the summary.
        /// </summary>
        private static ITimesheetRate CreateRate(TimesheetAmounts amounts)
        {
            decimal value = 0.0M;

            if(amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetOverPlanAmountComponent>() != null) value += amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetOverPlanAmountComponent>().Amount;
            if(amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetOvertime100WithAdditionAmountComponent>() != null) value += amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetOvertime100WithAdditionAmountComponent>().Amount;
            if(amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetOvertime50WithAdditionAmountComponent>() != null) value += amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetOvertime50WithAdditionAmountComponent>().Amount;
            if(amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetOvertime50AmountComponent>() != null) value += amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetOvertime50AmountComponent>().Amount;
            if(amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetOvertime100AmountComponent>() != null) value += amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetOvertime100AmountComponent>().Amount;
            if(amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetAdditionForOvertime50AmountComponent>() != null) value += amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetAdditionForOvertime50AmountComponent>().Amount;
            if(amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetAdditionForOvertime100AmountComponent>() != null) value += amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetAdditionForOvertime100AmountComponent>().Amount;

            // These two sums cover every date in the previous-months container, not just one
            // entry. An empty sequence adds 0. For example, over-plan 100 plus overtime-50 40 plus
            // unsettled not-returned-50 entries of 10 and 15 gives 165.
            value +=
                amounts.AllUnsettledAmountsFromPreviousMonths.GetExistingAmountsForEventForAllDates<TimesheetAdditionForNotReturnedOvertime50AmountComponent>()
                    .Sum(notReturnedOvertime50 => notReturnedOvertime50.Amount);

            value +=
                amounts.AllUnsettledAmountsFromPreviousMonths.GetExistingAmountsForEventForAllDates<TimesheetAdditionForNotReturnedOvertime100AmountComponent>()
                    .Sum(notReturnedOvertime100 => notReturnedOvertime100.Amount);

            if(amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetWeekOvertimeAmountComponent>() != null) value += amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetWeekOvertimeAmountComponent>().Amount;
            
            // Sunday or holiday work counts toward this overtime total, so it must not also be
            // added to a different summary the same way.
            if(amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetSundayOrHolidayWorkAmountComponent>() != null) value += amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetSundayOrHolidayWorkAmountComponent>().Amount;

            return new TimesheetConstRate(value);
        }
    }
}
