/*
 * Ways a timesheet rate is derived, from ConstRate = 0 to PercentFromAmountAndLumpSumRate = 6; the
 * #region lines do not affect these values.
 */
namespace ObvoRa.DataAccess.Entities
{
    #region Public
    public enum TimesheetRateType
    {
        ConstRate,
        FiftyPercentFromAmount,
        FixedRate,
        OneHundredPercentFromAmount,
        PercentFromAmountRate,
        PercentFromMinimalRate,
        PercentFromAmountAndLumpSumRate,
    }
    #endregion Public
}
