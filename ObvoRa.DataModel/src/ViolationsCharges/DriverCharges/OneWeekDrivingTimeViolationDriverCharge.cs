/*
 * Charges a driver for a one-week driving-time excess in three bands. Up to 30 minutes is free, up
 * to 2 hours costs a flat 50, and beyond that each started hour past the first costs 50. The
 * symbol 4.5. and weight None are fixed.
 */
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;
using System;

namespace ObvoRa.DataModel.ViolationsCharges.DriverCharges
{
    public class OneWeekDrivingTimeViolationDriverCharge : IViolationCharge
    {
        private static readonly decimal DefaultPenaltyAmount = 50.00M;

        public IDriverViolation Violation { get; set; }

        public bool CombinePenalties { get; set; }

        public string ChargeSymbol 
        { 
            get { return "4.5."; } 
        }

        public ViolationWeights ViolationWeight 
        { 
            get { return ViolationWeights.None; } 
        }

        public decimal CalculatePenalty()
        {
            if (Violation.ViolationSize <= new TimeSpan(0, 30, 0))
            {
                return 0.00M;
            }
            else if (Violation.ViolationSize <= new TimeSpan(2, 0, 0))
            {
                // The bounds include their edges, so exactly 30 minutes is free and exactly 2
                // hours costs 50.
                return 50.00M;
            }
            else
            {
                // Only excesses over 2 hours reach this branch. For example, 2.5 hours gives
                // ceil(1.5) = 2 → 100, and 3.1 hours gives ceil(2.1) = 3 → 150.
                return (decimal)(int)Math.Ceiling(Violation.ViolationSize.TotalHours - 1) * DefaultPenaltyAmount;
            }
        }
    }
}
