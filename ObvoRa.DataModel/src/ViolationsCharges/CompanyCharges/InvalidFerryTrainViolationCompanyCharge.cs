/*
 * Prices this violation kind with an empty charge symbol, a fixed PN weight and a zero fine. None
 * of the members reads Violation, so the results never depend on it and the property may stay
 * unset.
 */
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.CompanyCharges
{
    /// <summary>
    /// Naliczanie kar za naruszenia kodu 9.
    /// </summary>
    public class InvalidFerryTrainViolationCompanyCharge : IViolationCharge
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
            // Fixed PN for every violation, whatever its size or start time.
            get { return ViolationWeights.PN; }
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
