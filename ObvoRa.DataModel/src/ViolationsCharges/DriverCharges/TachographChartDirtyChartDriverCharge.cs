/*
 * Flat charge of 200 for a dirty tachograph chart. Its symbol and weight switch on
 * Violation.ViolationStartTime compared with
 * ViolationAmountsChangesHistory.FirstAmountsChangeDate, which is inclusive on the later side.
 */
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.DriverCharges
{
    public class TachographChartDirtyChartDriverCharge : IViolationCharge
    {
        public IDriverViolation Violation { get; set; }
        public bool CombinePenalties { get; set; }

        /// <summary>
        /// On or after the change date this gives "7.10" with BPN weight, and before it "13.11."
        /// with no weight. A null Violation throws here.
        /// </summary>
        public string ChargeSymbol => Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
            ? "7.10"
            : "13.11.";

        public ViolationWeights ViolationWeight =>
            Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
                ? ViolationWeights.BPN
                : ViolationWeights.None;

        public decimal CalculatePenalty()
        {
            return 200.0m;
        }
    }
}
