/*
 * Prices this violation kind with a symbol taken from the violation start: 6.3.8 on or after
 * ViolationAmountsChangesHistory.FirstAmountsChangeDate, otherwise a dash. The weight is None in
 * both cases, and the fine is always 50.
 */
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.CompanyCharges
{
    /// <summary>
    /// Naliczanie kar za naruszenia kodu 2.2.1.
    /// </summary>
    public class TachographChartEndPlaceViolationCompanyCharge : IViolationCharge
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
                // Inclusive at the change date; ChargeSymbol and ViolationWeight need Violation
                // set, because they read ViolationStartTime.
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
            // A flat 50, independent of the violation's size, start time or CombinePenalties.
            return 50m;
        }
    }
}
