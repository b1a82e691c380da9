/*
 * Prices a too-short daily rest as a charge symbol, a weight and a fine. It picks one of three
 * tariffs from the IsReducedRest and IsPartialRest flags, tested in that order, so a violation
 * with both flags is priced as reduced rest. The Violation setter casts the value and stores it in
 * a field that every other member reads, so the setter must run first. CombinePenalties raises the
 * fine only above the lowest bracket.
 */
using System;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.CompanyCharges
{
    /// <summary>
    /// Naliczanie kar za naruszenia kodu 7 miedzy pierwsza a druga zmiana za niewlasciwy dzienny okres odpoczynku.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    public class DailyRestToShortViolationAfterFirstChangeCompanyCharge : IViolationCharge
    {
        /// <summary>
        /// Null until the setter runs, so reading ChargeSymbol, ViolationWeight or CalculatePenalty
        /// before that throws NullReferenceException.
        /// </summary>
        private DailyRestToShortViolation _violation;
        /// <inheritdoc />
        public IDriverViolation Violation
        {
            get { return _violation; }
            // Any other violation type makes the cast throw InvalidCastException, while null is
            // accepted and leaves the field null.
            set { _violation = (DailyRestToShortViolation)value; }
        }
        /// <inheritdoc />
        public bool CombinePenalties { get; set; }

        /// <inheritdoc />
        public string ChargeSymbol
        {
            get
            {
                if(_violation.IsReducedRest) return "5.7.";
                if(_violation.IsPartialRest) return "5.6.";
                return "5.5";
            }
        }

        /// <inheritdoc />
        public ViolationWeights ViolationWeight
        {
            get
            {
                // Reduced and partial rest share the same weight brackets: under 1 h is None, 1 h
                // up to but not including 2 h is PN, and 2 h or more is BPN.
                if(_violation.IsReducedRest)
                {
                    // ReSharper disable once InconsistentNaming
                    if(_violation.ViolationSize >= TimeSpan.FromHours(1) && _violation.ViolationSize < TimeSpan.FromHours(2)) return ViolationWeights.PN;
                    if(_violation.ViolationSize >= TimeSpan.FromHours(2)) return ViolationWeights.BPN;
                    return ViolationWeights.None;
                }

                if(_violation.IsPartialRest)
                {
                    if(_violation.ViolationSize >= TimeSpan.FromHours(1) && _violation.ViolationSize < TimeSpan.FromHours(2)) return ViolationWeights.PN;
                    if(_violation.ViolationSize >= TimeSpan.FromHours(2)) return ViolationWeights.BPN;
                    return ViolationWeights.None;
                }

                // Plain rest stretches the PN bracket to 150 minutes, so 2 h 15 min weighs PN here
                // but BPN in the two branches above.
                if(_violation.ViolationSize >= TimeSpan.FromHours(1) && _violation.ViolationSize < TimeSpan.FromMinutes(150)) return ViolationWeights.PN;
                if(_violation.ViolationSize >= TimeSpan.FromMinutes(150)) return ViolationWeights.BPN;
                return ViolationWeights.None;
            }
        }

        /// <inheritdoc />
        public decimal CalculatePenalty()
        {
            // ReSharper disable once InconsistentNaming
            if(_violation.IsReducedRest)
            {
                // Fine brackets include their upper bound, but weight brackets start at 1 h, so
                // exactly 1 h costs 150 yet already weighs PN.
                if(_violation.ViolationSize <= TimeSpan.FromHours(1)) return 150m;

                // ReSharper disable once InconsistentNaming
                if(_violation.ViolationSize > TimeSpan.FromHours(1) && _violation.ViolationSize <= TimeSpan.FromHours(2))
                {
                    if (!CombinePenalties) return 350m;
                    return 500m;
                }

                // Each started hour past 2 h costs 550, plus 500 when combined. Adding 0.001 h
                // moves a whole-hour size into the next count: 3 h gives Ceiling(1.001) = 2, so
                // 1100; 2 h 30 min gives Ceiling(0.501) = 1, so 550.
                if(_violation.ViolationSize > TimeSpan.FromHours(2))
                {
                    // ReSharper disable once InconsistentNaming
                    var PN = (int)Math.Ceiling(_violation.ViolationSize.TotalHours + 0.001 - 2) * 550m;
                    return PN + (CombinePenalties ? 500m : 0m);
                }
            }

            if(_violation.IsPartialRest)
            {
                if(_violation.ViolationSize <= TimeSpan.FromHours(1)) return 100m;
                if(_violation.ViolationSize > TimeSpan.FromHours(1) && _violation.ViolationSize <= TimeSpan.FromHours(2))
                {
                    return CombinePenalties ? 300m : 200m;
                }
                // Counts hours the same way at 350 each, plus 300 when combined: 2 h 10 min gives
                // Ceiling(0.168) = 1, so 350, or 650 combined.
                if(_violation.ViolationSize > TimeSpan.FromHours(2))
                {
                    // ReSharper disable once InconsistentNaming
                    var PN = (int)Math.Ceiling(_violation.ViolationSize.TotalHours + 0.001 - 2) * 350m;
                    return PN + (CombinePenalties ? 300m : 0m);
                }
            }

            // ReSharper disable once InconsistentNaming
            if(_violation.ViolationSize <= TimeSpan.FromHours(1)) return 100m;
            if(_violation.ViolationSize > TimeSpan.FromHours(1) && _violation.ViolationSize <= TimeSpan.FromMinutes(150))
            {
                if (!CombinePenalties) return 200m;
                return 300m;
            }

            // The count starts at 2.5 h here: 3 h gives Ceiling(0.501) = 1, so 350; 4 h gives
            // Ceiling(1.501) = 2, so 700; add 300 when combined.
            if(_violation.ViolationSize > TimeSpan.FromMinutes(150))
            {
                // ReSharper disable once InconsistentNaming
                var PN = (int)Math.Ceiling(_violation.ViolationSize.TotalHours + 0.001 - 2.5) * 350m;
                return PN + (CombinePenalties ? 300m : 0m);
            }

            return 0.0m;
        }
    }
}
