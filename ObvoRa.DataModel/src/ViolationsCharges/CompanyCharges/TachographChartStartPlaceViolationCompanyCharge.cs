/*
 * Prices this violation kind with a fixed 50 fine, a weight of None, and a symbol chosen by start
 * time. A violation beginning on or after ViolationAmountsChangesHistory.FirstAmountsChangeDate
 * gets 6.3.8; an earlier one gets a dash.
 */
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.CompanyCharges
{
    /// <summary>
    /// Naliczanie kar za naruszenia kodu 1.2.2.
    /// </summary>
    public class TachographChartStartPlaceViolationCompanyCharge : IViolationCharge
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
                // Violations starting exactly at the change date already get 6.3.8; this reads
                // Violation, so it must be set first.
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
            // CombinePenalties does not affect this amount.
            return 50m;
        }
    }
}
