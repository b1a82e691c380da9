/*
 * Options for showing covered lump-sum amounts; Hide is 0, and so it is the default value.
 */
namespace ObvoRa.DataAccess.Entities
{
    public enum LumpSumAmountsCoveredOptions
    {
        Hide,
        ShowCovered,
        ShowSettlementOnLastMonth,
        ShowSettlementOnNextPeriod,
        ShowSettlementOnEveryMonth,
    }
}
