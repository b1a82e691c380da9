/*
 * Flat charge of 200 for an unsupported tachograph chart. Its symbol and weight switch on
 * Violation.ViolationStartTime compared with
 * ViolationAmountsChangesHistory.FirstAmountsChangeDate.
 */
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.DriverCharges
{
    public class TachographChartNotSupportedChartDriverCharge : IViolationCharge
    {
        public IDriverViolation Violation { get; set; }
        public bool CombinePenalties { get; set; }

        /// <summary>
        /// On or after the change date this gives "7.9." with BPN weight, and before it "13.10."
        /// with no weight. A null Violation throws here.
        /// </summary>
        public string ChargeSymbol => Violation.ViolationStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate
            ? "7.9."
            : "13.10.";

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
