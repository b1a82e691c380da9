/*
 * Prices this violation kind with a symbol that depends on when the violation began: 6.3.8 from
 * ViolationAmountsChangesHistory.FirstAmountsChangeDate on, a dash before it. The weight is None
 * either way, and the fine is a flat 50.
 */
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.CompanyCharges
{
    /// <summary>
    /// Naliczanie kar za naruszenia kodu 1.2.1.
    /// </summary>
    public class TachographChartEndDateViolationCompanyCharge : IViolationCharge
    {
        /// <inheritdoc />
        public IDriverViolation Violation { get; set; }
        /// <inheritdoc />
        public bool CombinePenalties { get; set; }

        /// <inheritdoc />
        public string ChargeSymbol
        {
            get
            {
                // The comparison is inclusive, so a violation starting exactly at the change date
                // gets 6.3.8.
                if (Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate) return "6.3.8";
                return "-";
            }
        }

        /// <inheritdoc />
        public ViolationWeights ViolationWeight
        {
            get
            {
                if (Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate)
                   return ViolationWeights.None;
                return ViolationWeights.None;
            }
        }

        /// <inheritdoc />
        public decimal CalculatePenalty()
        {
            // Reads no violation data, so it works even with Violation unset.
            return 50m;
        }
    }
}
