/*
 * Prices a too-short daily rest from Violation.ViolationSize: 50 for a shortfall up to one hour,
 * then 100 for each started hour beyond the first.
 */
using System;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.DriverCharges
{
    public class DailyRestToShortViolationAfterFirstChangeDriverCharge : IViolationCharge
    {
        private const decimal DefaultPenaltyAmount = 50.00m;
        private const decimal NextHourPenaltyAmount = 100.00m;

        public IDriverViolation Violation { get; set; }
        public bool CombinePenalties { get; set; }

        public string ChargeSymbol => "5.3.";
        public ViolationWeights ViolationWeight => ViolationWeights.None;

        public decimal CalculatePenalty()
        {
            if (Violation.ViolationSize <= TimeSpan.FromHours(1)) return DefaultPenaltyAmount;

            // Example: 3.5 h gives ceiling(2.501) = 3, so 300, or 350 with CombinePenalties. A
            // shortfall of one hour or less returns above and never gets the extra 50.
            return (int)Math.Ceiling(Violation.ViolationSize.TotalHours + 0.001 - 1d) * NextHourPenaltyAmount
                   + (CombinePenalties ? DefaultPenaltyAmount : 0.0m);
        }
    }
}
