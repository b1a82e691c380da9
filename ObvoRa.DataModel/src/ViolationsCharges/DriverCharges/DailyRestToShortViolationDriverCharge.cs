/*
 * Charges a driver 100 per started hour of missing daily rest after a 15-minute free margin. The
 * symbol 4.3. and weight None are fixed.
 */
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;
using System;

namespace ObvoRa.DataModel.ViolationsCharges.DriverCharges
{
    public class DailyRestToShortViolationDriverCharge : IViolationCharge
    {
        private static readonly decimal DefaultPenaltyAmount = 100.00M;

        public IDriverViolation Violation { get; set; }

        public bool CombinePenalties { get; set; }

        public string ChargeSymbol 
        { 
            get { return "4.3."; } 
        }

        public ViolationWeights ViolationWeight 
        { 
            get { return ViolationWeights.None; } 
        }

        public decimal CalculatePenalty()
        {
            // Exactly 15 minutes is still free. From just over it the hourly rounding applies: 20
            // minutes costs 100, exactly 2 hours costs 200, and 2 hours 1 minute costs 300.
            if (Violation.ViolationSize <= new TimeSpan(0, 15, 0))
            {
                return 0.00M;
            }

            return (decimal)(int)Math.Ceiling(Violation.ViolationSize.TotalHours) * DefaultPenaltyAmount;
        }
    }
}
