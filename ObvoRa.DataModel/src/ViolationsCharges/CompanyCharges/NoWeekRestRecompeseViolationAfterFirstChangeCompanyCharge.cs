using System;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.CompanyCharges
{
    /// <summary>
    /// Naliczanie kar za naruszenia kodu 8 miedzy pierwsza a druga zmiana za brak lub w niewłaściwym miejscu odpoczynku tygodniowego.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    public class NoWeekRestRecompeseViolationAfterFirstChangeCompanyCharge : IViolationCharge
    {
        /// <inheritdoc />
        public IDriverViolation Violation { get; set; }
        /// <inheritdoc />
        public bool CombinePenalties { get; set; }

        /// <inheritdoc />
        public string ChargeSymbol
        {
            get { return "5.8."; }
        }

        /// <inheritdoc />
        public ViolationWeights ViolationWeight
        {
            get
            {
                // ReSharper disable once InconsistentNaming
                if(Violation.ViolationSize >= TimeSpan.FromHours(3) && Violation.ViolationSize < TimeSpan.FromHours(9)) return ViolationWeights.PN;
                if(Violation.ViolationSize >= TimeSpan.FromHours(9)) return ViolationWeights.BPN;
                return ViolationWeights.None;
            }
        }

        /// <inheritdoc />
        public decimal CalculatePenalty()
        {
            // ReSharper disable InconsistentNaming
            if(Violation.ViolationSize < TimeSpan.FromHours(3)) return 150m;
            if(Violation.ViolationSize >= TimeSpan.FromHours(3) && Violation.ViolationSize < TimeSpan.FromHours(9))
            {
                if (!CombinePenalties) return 300m;
                return 450m;
            }
            // Started hours beyond 9 at 400 each: 10 h gives ceiling(1.0001) = 2, which is 800.
            // The smaller 0.0001 nudge still rounds exact hours up.
            var PN = (int) Math.Ceiling(Violation.ViolationSize.TotalHours + 0.0001 - 9)*400m;
            return PN + (CombinePenalties ? 450m : 0m);
        }
    }
}
