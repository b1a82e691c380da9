using System;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.CompanyCharges
{
    /// <summary>
    /// Naliczanie kar za naruszenia kodu 16 miedzy pierwsza a druga zmiana za przekroczenie wydłużonego tygodniowego czasu pracy.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    public class ExtendedWeekWorkTimeExceededViolationAfterFirstChangeCompanyCharge : IViolationCharge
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
            // The weight thresholds (5 h, 10 h) differ from the first penalty threshold (1 h), so
            // the 100 charge carries no weight.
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
            if(Violation.ViolationSize < TimeSpan.FromHours(1)) return 0m;
            // ReSharper disable once InconsistentNaming
            if(Violation.ViolationSize >= TimeSpan.FromHours(1) && Violation.ViolationSize < TimeSpan.FromHours(5))
            {
                return 100m;
            }
            // ReSharper disable once InconsistentNaming
            if(Violation.ViolationSize >= TimeSpan.FromHours(5) && Violation.ViolationSize < TimeSpan.FromHours(10))
            {
                if (!CombinePenalties) return 200m;
                return 300m;
            }
            // Whole hours truncated, minus 9: 10 h gives 300 and 10 h 59 min still gives 300. The
            // plain int result is widened to decimal on return.
            return ((int)Violation.ViolationSize.TotalHours - 9) * 300 + (CombinePenalties ? 300 : 0);
        }
    }
}
