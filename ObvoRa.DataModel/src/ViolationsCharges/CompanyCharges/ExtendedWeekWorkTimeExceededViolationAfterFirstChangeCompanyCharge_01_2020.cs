using System;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.CompanyCharges
{
    /// <summary>
    /// Naliczanie kar za naruszenia kodu 16 miedzy pierwsza a druga zmiana za przekroczenie wydłużonego tygodniowego czasu pracy.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    public class ExtendedWeekWorkTimeExceededViolationAfterFirstChangeCompanyCharge_01_2020 : IViolationCharge
    {
        /// <inheritdoc />
        public IDriverViolation Violation { get; set; }
        /// <inheritdoc />
        public bool CombinePenalties { get; set; }

        /// <inheritdoc />
        public string ChargeSymbol
        {
            get { return "5.16."; }
        }

        /// <inheritdoc />
        public ViolationWeights ViolationWeight
        {
            get
            {
                // ReSharper disable once InconsistentNaming
                if(Violation.ViolationSize < TimeSpan.FromHours(5)) return ViolationWeights.None;
                // ReSharper disable once InconsistentNaming
                if(Violation.ViolationSize < TimeSpan.FromHours(10)) return ViolationWeights.PN;
                return ViolationWeights.BPN;
            }
        }

        /// <inheritdoc />
        public decimal CalculatePenalty()
        {
            // ReSharper disable once InconsistentNaming
            if (Violation.ViolationSize < TimeSpan.FromHours(1)) return 50m;
            // ReSharper disable once InconsistentNaming
            if (Violation.ViolationSize >= TimeSpan.FromHours(1) && Violation.ViolationSize < TimeSpan.FromHours(5))
            {
                if (!CombinePenalties) return 100m;
                return 150m;
            }
            // ReSharper disable once InconsistentNaming
            if (Violation.ViolationSize >= TimeSpan.FromHours(5) && Violation.ViolationSize < TimeSpan.FromHours(10))
            {
                if (!CombinePenalties) return 200m;
                return 350m;
            }
            // Same truncated-hour count as before, 10 h giving 1 × 300, but the combined surcharge
            // here is 350.
            return ((int) Violation.ViolationSize.TotalHours - 9) * 300 + (CombinePenalties ? 350 : 0);
        }
    }
}
