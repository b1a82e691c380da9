/*
 * Prices a weekly driving-time violation with the fixed symbol 5.5. and no weight. The fine is a
 * base of 50 plus 100 for each started hour beyond the first, and CombinePenalties has no effect.
 */
using System;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.CompanyCharges
{
    /// <summary>
    /// Naliczanie kar za naruszenia kodu 5.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    public class OneWeekDrivingTimeViolationCompanyCharge : IViolationCharge
    {
        /// <summary>
        /// Charged for every violation, on its own up to 1 h and as the base above it.
        /// </summary>
        private const decimal BasicPenaltyAmount = 50m;
        private const decimal NextHourPenaltyAmount = 100m;

        /// <inheritdoc />
        public IDriverViolation Violation { get; set; }
        /// <inheritdoc />
        public bool CombinePenalties { get; set; }

        /// <inheritdoc />
        public string ChargeSymbol
        {
            get { return "5.5."; }
        }

        /// <inheritdoc />
        public ViolationWeights ViolationWeight
        {
            get { return ViolationWeights.None; }
        }

        /// <inheritdoc />
        public decimal CalculatePenalty()
        {
            // Sizes up to and including 1 h, zero and negative ones too, cost only the base
            // amount.
            if(Violation.ViolationSize <= TimeSpan.FromHours(1)) return BasicPenaltyAmount;
            // ReSharper disable once InconsistentNaming
            var PN = (int) Math.Ceiling(Violation.ViolationSize.TotalHours - 1)*
                          NextHourPenaltyAmount;
            // Above 1 h the hours are rounded up with no offset: 1 h 10 min gives Ceiling(0.17) =
            // 1, so 150, and 3 h gives 2 × 100 + 50 = 250.
            return PN + BasicPenaltyAmount;
        }
    }
}
