/*
 * Returns the symbol "-", weight None and a zero penalty for every two-week driving-time
 * violation, whatever its size.
 */
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.DriverCharges
{
    public class TwoWeekDrivingTimeViolationDriverCharge : IViolationCharge
    {
        public IDriverViolation Violation { get; set; }

        public bool CombinePenalties { get; set; }

        public string ChargeSymbol
        {
            get { return "-"; }
        }

        public ViolationWeights ViolationWeight
        {
            get { return ViolationWeights.None; }
        }

        public decimal CalculatePenalty()
        {
            return 0.00M;
        }
    }
}
