/*
 * Prices driving without a break from Violation.ViolationSize in half-hour steps: nothing up to 15
 * minutes, 50 up to 30 minutes, then 100 for each started half hour past the first.
 */
using System;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.DriverCharges
{
    public class DrivingWithoutBreakViolationAfterFirstChangeDriverCharge : IViolationCharge
    {
        private const decimal DefaultPenaltyAmount = 50.00m;
        private const decimal EveryNextHalfHourPenaltyAmount = 100.00m;

        public IDriverViolation Violation { get; set; }
        public bool CombinePenalties { get; set; }

        public string ChargeSymbol => "5.2.";
        public ViolationWeights ViolationWeight => ViolationWeights.None;

        public decimal CalculatePenalty()
        {
            if (Violation.ViolationSize <= TimeSpan.FromMinutes(15)) return 0.00m;

            if (Violation.ViolationSize > TimeSpan.FromMinutes(15) &&
                Violation.ViolationSize <= TimeSpan.FromMinutes(30)) return DefaultPenaltyAmount;

            // Example: 45 min gives ceiling(45.001 / 30) - 1 = 1, so 100, or 150 with
            // CombinePenalties. Exactly 60 min gives ceiling(2.00003) - 1 = 2, so 200.
            return (int)(Math.Ceiling((Violation.ViolationSize.TotalMinutes + 0.001) / 30d) - 1d) * EveryNextHalfHourPenaltyAmount
                   + (CombinePenalties ? DefaultPenaltyAmount : 0.0m);
        }
    }
}
