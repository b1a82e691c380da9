using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.CompanyCharges
{
    /// <summary>
    /// Naliczanie kar za naruszenia kodu 13.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    public class DailyWorkingTimeWithoutBreakViolationCompanyCharge : IViolationCharge
    {
        /// <inheritdoc />
        public IDriverViolation Violation { get; set; }
        /// <inheritdoc />
        public bool CombinePenalties { get; set; }

        /// <inheritdoc />
        public string ChargeSymbol
        {
            // A fixed symbol, weight and amount: the violation size is never read, so Violation
            // may stay unset.
            get { return "8.4."; }
        }

        /// <inheritdoc />
        public ViolationWeights ViolationWeight
        {
            // ReSharper disable once InconsistentNaming
            get { return ViolationWeights.None; }
        }

        /// <inheritdoc />
        public decimal CalculatePenalty()
        {
            // CombinePenalties has no effect on this charge.
            return 300m;
        }
    }
}
