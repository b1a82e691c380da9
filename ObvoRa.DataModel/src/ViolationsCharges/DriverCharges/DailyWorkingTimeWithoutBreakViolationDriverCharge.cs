/*
 * Charge for a daily working time without break violation that always returns zero with symbol "-"
 * and no weight. It never reads Violation, so it works with Violation unset.
 */
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.DriverCharges
{
    public class DailyWorkingTimeWithoutBreakViolationDriverCharge : IViolationCharge
    {
        public IDriverViolation Violation { get; set; }
        public bool CombinePenalties { get; set; }

        public string ChargeSymbol => "-";
        public ViolationWeights ViolationWeight => ViolationWeights.None;

        public decimal CalculatePenalty()
        {
            return 0.00m;
        }
    }
}
