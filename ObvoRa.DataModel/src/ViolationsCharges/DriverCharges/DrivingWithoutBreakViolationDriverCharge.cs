/*
 * Charges a driver 150 for each started half hour of driving without a break, after a 15-minute
 * free margin. The symbol 4.2. and weight None are fixed.
 */
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;
using System;

namespace ObvoRa.DataModel.ViolationsCharges.DriverCharges
{
    public class DrivingWithoutBreakViolationDriverCharge : IViolationCharge
    {
        private static readonly decimal DefaultPenaltyAmount = 150.00M;

        public IDriverViolation Violation { get; set; }

        public bool CombinePenalties { get; set; }

        public string ChargeSymbol 
        { 
            get { return "4.2."; } 
        }

        public ViolationWeights ViolationWeight 
        { 
            get { return ViolationWeights.None; } 
        }

        public decimal CalculatePenalty()
        {
            if (Violation.ViolationSize <= new TimeSpan(0, 15, 0))
            {
                return 0.00M;
            }

            // Minutes are counted in 30-minute steps rounded up. So 16 or 30 minutes cost 150, and
            // 31 minutes costs 300.
            return (decimal)(int)Math.Ceiling(Violation.ViolationSize.TotalMinutes / 30) * DefaultPenaltyAmount;
        }
    }
}
