/*
 * Holds whether a day's type may be changed, with a message describing the verification outcome.
 */
namespace ObvoRa.DataModel.Timesheet.Verifiers
{
    public class DayTypeChangeVerificationResult
    {
        #region Public prepoerties

        public bool CanChangeDayType { get; set; }
        public string VerificationResultMessage { get; set; }

        #endregion
    }
}
