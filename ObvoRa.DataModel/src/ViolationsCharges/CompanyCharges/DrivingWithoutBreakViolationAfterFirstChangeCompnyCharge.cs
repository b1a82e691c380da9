/*
 * Prices a driving-without-break violation with the fixed symbol 5.11. Its weight and fine both
 * split at 30 and 90 minutes. Below 90 minutes the fine is flat; from 90 minutes on it grows by
 * 350 per started half hour. CombinePenalties adds a surcharge only from 30 minutes on.
 */
using System;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.CompanyCharges
{
    /// <summary>
    /// Naliczanie kar za naruszenia kodu 11 miedzy pierwsza a druga zmiana za jazdę bez przerwy.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    public class DrivingWithoutBreakViolationAfterFirstChangeCompnyCharge : IViolationCharge
    {
        /// <inheritdoc />
        public IDriverViolation Violation { get; set; }
        /// <inheritdoc />
        public bool CombinePenalties { get; set; }

        /// <inheritdoc />
        public string ChargeSymbol
        {
            get { return "5.11."; }
        }

        /// <inheritdoc />
        public ViolationWeights ViolationWeight
        {
            get
            {
                if(Violation.ViolationSize >= TimeSpan.FromMinutes(30) && Violation.ViolationSize < TimeSpan.FromMinutes(90)) return ViolationWeights.PN;
                if(Violation.ViolationSize >= TimeSpan.FromMinutes(90)) return ViolationWeights.BPN;
                return ViolationWeights.None;
            }
        }

        /// <inheritdoc />
        public decimal CalculatePenalty()
        {
            if(Violation.ViolationSize < TimeSpan.FromMinutes(30)) return 100m;
            if(Violation.ViolationSize >= TimeSpan.FromMinutes(30) && Violation.ViolationSize < TimeSpan.FromMinutes(90))
            {
                if (!CombinePenalties) return 250m;
                return 350m;
            }

            // Counts started half hours above 90 minutes, and adding 0.001 minutes pushes exact
            // multiples up: 90 min gives Ceiling(0.00003) = 1, so 350; 120 min gives 2, so 700,
            // plus 350 when combined.
            var penaltyCount = (int) Math.Ceiling((Violation.ViolationSize.TotalMinutes + 0.001)/30.0 - 3);
            return penaltyCount * 350m + (CombinePenalties ? 350m : 0m);
        }
    }
}
