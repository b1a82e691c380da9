/*
 * Flat charge of 100 for a tachograph chart activities period violation. Its symbol and weight
 * depend on where Violation.ViolationStartTime falls against
 * ViolationAmountsChangesHistory.FirstAmountsChangeDate.
 */
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.DriverCharges
{
    public class TachographChartActivitiesPeriodViolationDriverCharge : IViolationCharge
    {
        public IDriverViolation Violation { get; set; }
        public bool CombinePenalties { get; set; }

        /// <summary>
        /// A start exactly on the change date takes "7.12" with BPN weight, and earlier starts get
        /// "13.12." with no weight. Violation must be set before either property is read.
        /// </summary>
        public string ChargeSymbol => Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
            ? "7.12"
            : "13.12.";

        public ViolationWeights ViolationWeight =>
            Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
                ? ViolationWeights.BPN
                : ViolationWeights.None;

        public decimal CalculatePenalty()
        {
            return 100.0m;
        }
    }
}
