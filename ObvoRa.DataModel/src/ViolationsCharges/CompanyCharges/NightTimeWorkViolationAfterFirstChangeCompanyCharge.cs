/*
 * Prices a night-work violation with the fixed symbol 5.12. From 1 h up to 3 h it weighs PN and
 * costs 50. From 3 h on it weighs BPN and the fine grows per whole hour. Below 1 h the weight is
 * None and the fine 0.
 */
using System;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.CompanyCharges
{
    /// <summary>
    /// Naliczanie kar za naruszenia kodu 12 miedzy pierwsza a druga zmiana za prace nocna.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    public class NightTimeWorkViolationAfterFirstChangeCompanyCharge : IViolationCharge
    {
        /// <inheritdoc />
        public IDriverViolation Violation { get; set; }
        /// <inheritdoc />
        public bool CombinePenalties { get; set; }

        /// <inheritdoc />
        public string ChargeSymbol
        {
            get { return "5.12."; }
        }

        /// <inheritdoc />
        public ViolationWeights ViolationWeight
        {
            get
            {
                if(Violation.ViolationSize >= TimeSpan.FromHours(1) && Violation.ViolationSize < TimeSpan.FromHours(3)) return ViolationWeights.PN;
                if(Violation.ViolationSize >= TimeSpan.FromHours(3)) return ViolationWeights.BPN;
                return ViolationWeights.None;
            }
        }

        /// <inheritdoc />
        public decimal CalculatePenalty()
        {
            // In this band CombinePenalties is ignored.
            if(Violation.ViolationSize >= TimeSpan.FromHours(1) && Violation.ViolationSize < TimeSpan.FromHours(3)) return 50m;
            // Whole hours are truncated, not rounded up: 3 h 59 min gives (3 − 2) × 100 = 100 and
            // 4 h gives 200. CombinePenalties adds 50.
            if(Violation.ViolationSize >= TimeSpan.FromHours(3)) return ((int) Violation.ViolationSize.TotalHours - 2)*100m + (CombinePenalties ? 50 : 0m);
            return 0m;
        }
    }
}
