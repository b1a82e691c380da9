/*
 * Prices a weekly driving-time violation in bands bounded at 30 minutes, 4 h, 9 h and 14 h, each
 * band giving its own weight and fine. CombinePenalties raises the fine from the 4 h band on. The
 * symbol is fixed at 5.3., and the members read nothing but Violation.ViolationSize.
 */
using System;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.CompanyCharges
{
    /// <summary>
    /// Naliczanie kar za naruszenia kodu 5 miedzy pierwsza a druga zmiana za przekroczenie czasu jazdy w tygodniu.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    public class OneWeekDrivingTimeViolationAfterFirstChangeCompanyCharge : IViolationCharge
    {
        /// <inheritdoc />
        public IDriverViolation Violation { get; set; }
        /// <inheritdoc />
        public bool CombinePenalties { get; set; }

        /// <inheritdoc />
        public string ChargeSymbol
        {
            get { return "5.3."; }
        }

        /// <inheritdoc />
        public ViolationWeights ViolationWeight
        {
            get
            {
                // Both under 30 minutes and from 30 minutes up to 4 h weigh None; NN is given only
                // from 14 h.
                if(Violation.ViolationSize >= TimeSpan.FromMinutes(30) && Violation.ViolationSize < TimeSpan.FromHours(4)) return ViolationWeights.None;
                if(Violation.ViolationSize >= TimeSpan.FromHours(4) && Violation.ViolationSize < TimeSpan.FromHours(9)) return ViolationWeights.PN;
                if(Violation.ViolationSize >= TimeSpan.FromHours(9) && Violation.ViolationSize < TimeSpan.FromHours(14)) return ViolationWeights.BPN;
                if(Violation.ViolationSize >= TimeSpan.FromHours(14)) return ViolationWeights.NN;
                return ViolationWeights.None;
            }
        }

        /// <inheritdoc />
        public decimal CalculatePenalty()
        {
            // ReSharper disable once InconsistentNaming
            if(Violation.ViolationSize < TimeSpan.FromMinutes(30)) return 0m;

            // ReSharper disable once InconsistentNaming
            if(Violation.ViolationSize >= TimeSpan.FromMinutes(30) && Violation.ViolationSize < TimeSpan.FromHours(4))
            {
                // The 30-minute to 4 h band costs 150 whether or not penalties are combined.
                return 150m;
            }

            // ReSharper disable once InconsistentNaming
            if(Violation.ViolationSize >= TimeSpan.FromHours(4) && Violation.ViolationSize < TimeSpan.FromHours(9))
            {
                // From 4 h up to 9 h: 250 alone, 400 combined.
                if (!CombinePenalties) return 250m;
                return 400m;
            }

            // ReSharper disable once InconsistentNaming
            if(Violation.ViolationSize >= TimeSpan.FromHours(9) && Violation.ViolationSize < TimeSpan.FromHours(14))
            {
                // From 9 h up to 14 h the combined amount more than doubles, 350 alone against 750
                // combined.
                if (!CombinePenalties) return 350m;
                return 750m;
            }

            // ReSharper disable InconsistentNaming
            var PN = (int) Math.Ceiling(Violation.ViolationSize.TotalHours + 0.0001 - 14)*
                          550m;
            // Each started hour from 14 h costs 550, and adding 0.0001 h lifts whole hours: 14 h
            // gives Ceiling(0.0001) = 1, so 550; 15 h 30 min gives Ceiling(1.5001) = 2, so 1100,
            // or 1850 combined.
            return PN + (CombinePenalties ? 750m : 0m);
            // ReSharper restore InconsistentNaming
        }
    }
}
