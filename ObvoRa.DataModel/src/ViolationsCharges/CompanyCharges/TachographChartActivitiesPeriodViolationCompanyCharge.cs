/*
 * Prices this violation kind with a dash symbol, no weight and a zero fine. Each member compares
 * ViolationStartTime with ViolationAmountsChangesHistory.FirstAmountsChangeDate, but both outcomes
 * of every comparison give the same value, so the start date never changes the result. Violation
 * must still be set, because the comparison reads it.
 */
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.CompanyCharges
{
    /// <summary>
    /// Naliczanie kat za naruszenia kodu 1.2.3.
    /// </summary>
    public class TachographChartActivitiesPeriodViolationCompanyCharge : IViolationCharge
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
                // The dash is returned on or after the change date as well as before it.
                if (Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate) return "-";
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
            if (Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate)
                return 0m;
            return 0m;
        }
    }
}
