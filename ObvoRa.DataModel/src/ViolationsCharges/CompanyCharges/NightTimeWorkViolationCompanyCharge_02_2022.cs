/*
 * Uses the same weight bands and symbol as NightTimeWorkViolationAfterFirstChangeCompanyCharge but
 * higher amounts: 100 from 1 h up to 3 h, 200 per truncated whole hour above 2 h from 3 h on, and
 * 50 below 1 h.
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
    public class NightTimeWorkViolationCompanyCharge_02_2022 : IViolationCharge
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
            if(Violation.ViolationSize >= TimeSpan.FromHours(1) && Violation.ViolationSize < TimeSpan.FromHours(3)) return 100m;
            // The surcharge is 100 with CombinePenalties and 50 without: 3 h 30 min gives (3 − 2)
            // × 200 + 50 = 250, or 300 combined.
            if(Violation.ViolationSize >= TimeSpan.FromHours(3)) return ((int) Violation.ViolationSize.TotalHours - 2)*200m + (CombinePenalties ? 100 : 50m);
            // Sizes under 1 h, zero included, cost 50 rather than nothing.
            return 50m;
        }
    }
}
