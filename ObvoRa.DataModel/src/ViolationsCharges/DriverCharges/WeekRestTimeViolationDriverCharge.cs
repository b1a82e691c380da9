/*
 * Charges a driver 50 per started hour of weekly-rest shortfall, under the fixed symbol 4.4. and
 * weight None.
 */
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;
using System;

namespace ObvoRa.DataModel.ViolationsCharges.DriverCharges
{
    public class WeekRestTimeViolationDriverCharge : IViolationCharge
    {
        private static readonly decimal DefaultPenaltyAmount = 50.00M;

        public IDriverViolation Violation { get; set; }

        public bool CombinePenalties { get; set; }

        public string ChargeSymbol
        {
            get { return "4.4."; }
        }

        public ViolationWeights ViolationWeight
        {
            get { return ViolationWeights.None; }
        }

        public decimal CalculatePenalty()
        {
            // Minutes divided by 60 are rounded up. So 60 minutes costs 50, 61 minutes costs 100,
            // and a zero shortfall costs nothing.
            return (decimal)(int)Math.Ceiling(Violation.ViolationSize.TotalMinutes / 60) * DefaultPenaltyAmount;
        }
    }
}
