/*
 * Flat charge of 50 for a name or surname error on a tachograph chart. Its symbol and weight
 * switch on Violation.ViolationStartTime compared with
 * ViolationAmountsChangesHistory.FirstAmountsChangeDate.
 */
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.DriverCharges
{
    public class TachographChartNameOrSurnameViolationDriverCharge : IViolationCharge
    {
        public IDriverViolation Violation { get; set; }
        public bool CombinePenalties { get; set; }

        /// <summary>
        /// This shares "7.11" or "13.15." with the end place and odometer charges. A start exactly
        /// on the change date takes "7.11" with BPN weight.
        /// </summary>
        public string ChargeSymbol => Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
            ? "7.11"
            : "13.15.";

        public ViolationWeights ViolationWeight =>
            Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
                ? ViolationWeights.BPN
                : ViolationWeights.None;

        public decimal CalculatePenalty()
        {
            return 50.0m;
        }
    }
}
