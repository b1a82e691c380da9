/*
 * Prices this violation kind with an empty charge symbol, a fixed BPN weight and a zero fine. No
 * member reads Violation, so the results never depend on it and the property may stay unset.
 */
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.CompanyCharges
{
    /// <summary>
    /// Naliczanie kar za naruszenia kodu 23.
    /// </summary>
    public class NoHomeReturnViolationCompanyCharge : IViolationCharge
    {
        /// <inheritdoc />
        public IDriverViolation Violation { get; set; }

        /// <inheritdoc />
        public string ChargeSymbol
        {
            get { return string.Empty; }
        }

        /// <inheritdoc />
        public ViolationWeights ViolationWeight
        {
            // Always BPN, whatever the violation's size.
            get { return ViolationWeights.BPN; }
        }

        /// <inheritdoc />
        public bool CombinePenalties { get; set; }

        /// <inheritdoc />
        public decimal CalculatePenalty()
        {
            return 0m;
        }
    }
}
