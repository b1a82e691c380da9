/*
 * Settlement period length; OneMonth is 0, so each value equals the number of months minus one.
 */
namespace ObvoRa.DataAccess.Entities
{
    public enum TimesheetSettlementType
    {
        OneMonth,
        TwoMonths,
        ThreeMonths,
        FourMonths
    }
}
