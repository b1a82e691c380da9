/*
 * A components container with checks for whether lump-sum settings are present. Each check is true
 * when at least one of the listed lump-sum component types can be looked up with a non-null
 * result.
 */
namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetLumpSumComponentsContainer : TimesheetAmountComponentsContainer
    {
        /// <summary>
        /// True if any of the three overtime lump-sum variants (50%, 100% or rate) exists. It is
        /// false only when all three lookups return null.
        /// </summary>
        public bool IsOvertimeLumpSumSet()
        {
            return GetExistingAmountsForEvent<TimesheetLumpSumOvertime50AmountComponent>() != null ||
                   GetExistingAmountsForEvent<TimesheetLumpSumOvertime100AmountComponent>() != null ||
                   GetExistingAmountsForEvent<TimesheetLumpSumOvertimeRateAmountComponent>() != null;
        }

        /// <summary>
        /// Uses the same any-of rule for the three duty lump-sum variants.
        /// </summary>
        public bool IsDutyimeLumpSumSet()
        {
            return GetExistingAmountsForEvent<TimesheetLumpSumDuty50AmountComponent>() != null ||
                   GetExistingAmountsForEvent<TimesheetLumpSumDuty100AmountComponent>() != null ||
                   GetExistingAmountsForEvent<TimesheetLumpSumDutyAmountComponent>() != null;
        }

        public bool IsNightWorkLumpSumSet()
        {
            return GetExistingAmountsForEvent<TimesheetLumpSumNightWorkAmountComponent>() != null;
        }

        /// <summary>
        /// Only the all-rates lump-sum component counts here. The overtime and night checks are
        /// separate.
        /// </summary>
        public bool IsAllRatesLumpSumSet()
        {
            return GetExistingAmountsForEvent<TimesheetLumpSumAllRatesAmountComponent>() != null;
        }
    }
}
