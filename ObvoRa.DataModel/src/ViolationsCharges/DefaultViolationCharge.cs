/*
 * Charge that applies no penalty: weight None, symbol dash and an amount of zero.
 */
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges
{
    public class DefaultViolationCharge : IViolationCharge
    {
        public IDriverViolation Violation { get; set; }
        public bool CombinePenalties { get; set; }


        /// <summary>
        /// This dash matches the one ViolationCalculator writes for a weight of None.
        /// </summary>
        public string ChargeSymbol => "-";

        public ViolationWeights ViolationWeight => ViolationWeights.None;

        public decimal CalculatePenalty()
        {
            return 0.0M;
        }
    }
}
