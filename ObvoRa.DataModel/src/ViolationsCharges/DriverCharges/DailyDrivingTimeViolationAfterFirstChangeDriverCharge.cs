/*
 * Prices a daily driving time overrun from Violation.ViolationSize: 50 up to one hour, then 100
 * for each started hour beyond the first.
 */
using System;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.DriverCharges
{
    public class DailyDrivingTimeViolationAfterFirstChangeDriverCharge : IViolationCharge
    {
        private const decimal BasicPenaltyAmount = 50m;
        private const decimal NextHourPenaltyAmount = 100.00m;

        public IDriverViolation Violation { get; set; }
        public bool CombinePenalties { get; set; }

        public string ChargeSymbol => "5.1.";
        public ViolationWeights ViolationWeight => ViolationWeights.None;

        public decimal CalculatePenalty()
        {
            if (Violation.ViolationSize <= TimeSpan.FromHours(1)) return BasicPenaltyAmount;

            // The 0.001 lifts exact hour marks one step, so exactly 2 h gives ceiling(1.001) = 2,
            // which is 200 rather than 100. CombinePenalties adds the 50 only on this path.
            return (int)Math.Ceiling(Violation.ViolationSize.TotalHours + 0.001 - 1d) * NextHourPenaltyAmount
                   + (CombinePenalties ? BasicPenaltyAmount : 0.0m);
        }
    }
}
