/*
 * Returns an empty symbol, weight None and a zero penalty for every violation, whatever its size
 * or start time.
 */
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.DriverCharges
{
    public class WeekRestTimeDistanceViolationAfterFirstChangeDriverCharge : IViolationCharge
    {
        public IDriverViolation Violation { get; set; }

        public bool CombinePenalties { get; set; }

        public string ChargeSymbol
        {
            get { return string.Empty; }
        }

        public ViolationWeights ViolationWeight
        {
            get { return ViolationWeights.None; }
        }

        public decimal CalculatePenalty()
        {
            return 0.0M;
        }
    }
}
