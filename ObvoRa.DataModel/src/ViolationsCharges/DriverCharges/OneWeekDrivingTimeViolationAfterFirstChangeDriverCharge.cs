/*
 * Prices a weekly driving time overrun from Violation.ViolationSize: nothing up to 30 minutes, 50
 * up to two hours, then 50 for each started hour past two.
 */
using System;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.DriverCharges
{
    public class OneWeekDrivingTimeViolationAfterFirstChangeDriverCharge : IViolationCharge
    {
        private const decimal DefaultPenaltyAmount = 50.00m;

        public IDriverViolation Violation { get; set; }
        public bool CombinePenalties { get; set; }

        public string ChargeSymbol => "5.5.";
        public ViolationWeights ViolationWeight => ViolationWeights.None;

        public decimal CalculatePenalty()
        {
            if (Violation.ViolationSize <= TimeSpan.FromMinutes(30)) return 0.00m;

            if (Violation.ViolationSize <= TimeSpan.FromHours(2)) return DefaultPenaltyAmount;

            // Example: 3.5 h gives ceiling(1.501) = 2, so 100, or 150 with CombinePenalties.
            // Exactly 3 h gives ceiling(1.001) = 2 as well.
            return (int)Math.Ceiling(Violation.ViolationSize.TotalHours + 0.001 - 2d) * DefaultPenaltyAmount
                   + (CombinePenalties ? DefaultPenaltyAmount : 0.0m);
        }
    }
}
