/*
 * Charges a driver's weekly-rest shortfall a flat 50 up to 1 hour and 100 per started hour beyond
 * that. CombinePenalties adds 50 beyond the first hour. The symbol 5.4. and weight None are fixed.
 */
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;
using System;

namespace ObvoRa.DataModel.ViolationsCharges.DriverCharges
{
    public class WeekRestTimeViolationAfterFirstChangeDriverCharge : IViolationCharge
    {
        private static readonly decimal DefaultPenaltyAmount = 50.00M;
        private static readonly decimal NextHourPenaltyAmount = 100.00M;

        public IDriverViolation Violation { get; set; }

        public bool CombinePenalties { get; set; }

        public string ChargeSymbol
        {
            get { return "5.4."; }
        }

        public ViolationWeights ViolationWeight
        {
            get { return ViolationWeights.None; }
        }

        public decimal CalculatePenalty()
        {
            // Exactly 1 hour still falls in the flat band, and so does a zero shortfall.
            if (Violation.ViolationSize <= new TimeSpan(1, 0, 0))
            {
                return DefaultPenaltyAmount;
            }

            // The + 0.001 counts whole hours into the next step. For example, 1.5 hours gives
            // ceil(0.501) = 1 → 100, and exactly 2 hours gives ceil(1.001) = 2 → 200.
            return (decimal)(int)Math.Ceiling(Violation.ViolationSize.TotalHours + 0.001 - 1) * NextHourPenaltyAmount
                   + (CombinePenalties ? DefaultPenaltyAmount : 0.0M);
        }
    }
}
