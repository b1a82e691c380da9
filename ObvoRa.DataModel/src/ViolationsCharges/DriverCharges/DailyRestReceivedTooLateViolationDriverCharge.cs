/*
 * Prices a late daily rest exactly like a too-short one by wrapping a
 * DailyRestToShortViolationDriverCharge. Violation and CombinePenalties are stored on the wrapped
 * instance, and ChargeSymbol and CalculatePenalty come from it. The result is the 4.3. symbol and
 * its per-hour amount.
 */
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.DriverCharges
{
    public class DailyRestReceivedTooLateViolationDriverCharge : IViolationCharge 
    {
        /// <summary>
        /// The field is readonly, so the wrapped instance is never reassigned and values set
        /// through the forwarding properties stay with it.
        /// </summary>
        private readonly IViolationCharge _baseDriverCharge = new DailyRestToShortViolationDriverCharge();

        public IDriverViolation Violation
        {
            get { return _baseDriverCharge.Violation; }
            set { _baseDriverCharge.Violation = value; }
        }

        public bool CombinePenalties
        {
            get { return _baseDriverCharge.CombinePenalties; }
            set { _baseDriverCharge.CombinePenalties = value; }
        }

        public ViolationWeights ViolationWeight
        {
            // The weight is returned directly here instead of being read from the wrapped charge.
            get { return ViolationWeights.None; }
        }

        public string ChargeSymbol
        {
            get { return _baseDriverCharge.ChargeSymbol; }
        }

        public decimal CalculatePenalty()
        {
            return _baseDriverCharge.CalculatePenalty();
        }
    }
}
