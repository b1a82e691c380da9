/*
 * Charges a driver 100 for each started hour of daily driving-time excess, under the fixed symbol
 * 4.1. and weight None.
 */
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;
using System;

namespace ObvoRa.DataModel.ViolationsCharges.DriverCharges
{
    public class DailyDrivingTimeViolationDriverCharge : IViolationCharge
    {
        private static readonly decimal DefaultPenaltyAmount = 100.00M;

        public IDriverViolation Violation { get; set; }

        public bool CombinePenalties { get; set; }

        public string ChargeSymbol 
        { 
            get { return "4.1."; } 
        }

        public ViolationWeights ViolationWeight 
        { 
            get { return ViolationWeights.None; } 
        }

        public decimal CalculatePenalty()
        {
            // Any fraction of an hour counts as a whole one. For example, 1.2 hours rounds up to 2
            // and costs 200, and a zero excess costs nothing.
            return (decimal)(int)Math.Ceiling(Violation.ViolationSize.TotalHours) * DefaultPenaltyAmount;
        }
    }
}
