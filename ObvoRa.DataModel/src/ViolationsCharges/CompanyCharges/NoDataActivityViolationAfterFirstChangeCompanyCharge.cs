using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationsCharges.Interfaces;

namespace ObvoRa.DataModel.ViolationsCharges.CompanyCharges
{
    /// <summary>
    /// Naliczanie kar za naruszenia kodu 22.2 miedzy pierwsza a druga zmiana za brak aktywnosci danych.
    /// </summary>
    public class NoDataActivityViolationAfterFirstChangeCompanyCharge : IViolationCharge
    {
        /// <inheritdoc />
        public IDriverViolation Violation { get; set; }
        /// <inheritdoc />
        public bool CombinePenalties { get; set; }

        /// <inheritdoc />
        public string ChargeSymbol
        {
            // A fixed BPN weight and 50 amount, whatever the size, so Violation is never read.
            get { return "6.3.8."; }
        }

        /// <inheritdoc />
        public ViolationWeights ViolationWeight
        {
            get { return ViolationWeights.BPN; }
        }

        /// <inheritdoc />
        public decimal CalculatePenalty()
        {
            return 50m;
        }
    }
}
