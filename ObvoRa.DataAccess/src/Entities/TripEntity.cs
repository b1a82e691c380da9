/*
 * Represents one trip with its dates, stored amounts, flags and child collections, linked to a
 * driver and an optional destination country. The home and away durations are exposed as TimeSpan
 * but persisted as two long tick columns; the TimeSpan properties are marked NotMapped and convert
 * in both directions. Equals compares every scalar property declared here, strings included, but
 * none of the five child lists or the navigation objects. The hash uses only the key.
 */
using System;
using System.Collections.Generic;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// A business trip (delegation) of a driver with its items, parts, invoices, loans and accommodations.
    /// </summary>
    public class TripEntity : EntityDefaultFieldsWithCustomerId, IEquatable<TripEntity>
    {
        public int TripEntityId { get; set; }
        public string Number { get; set; }
        public string TripTarget { get; set; }
        public string TripNumberPattern { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime FinishDate { get; set; }
        public DateTime ExchangeRateDate { get; set; }
        public DateTime CalculationDate { get; set; }
        public DateTime SettlementMonth { get; set; }
        /// <summary>
        /// The four amounts are stored values, and nothing in this type computes them from the
        /// child lists.
        /// </summary>
        public decimal AmountAllowance { get; set; }
        public decimal AmountAccommodations { get; set; }
        public decimal AmountInvoices { get; set; }
        public decimal AmountLoans { get; set; }
        // Stored as ticks: a trip's home or away time runs past the 24 hours a time column holds.
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public TimeSpan HomeLength { get => TimeSpan.FromTicks(HomeLengthTicks); set => HomeLengthTicks = value.Ticks; }
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public TimeSpan AwayLength { get => TimeSpan.FromTicks(AwayLengthTicks); set => AwayLengthTicks = value.Ticks; }
        /// <summary>
        /// These are the persisted columns. A value of 30 hours is stored as 30 × 36,000,000,000 =
        /// 1,080,000,000,000 ticks and read back unchanged through HomeLength.
        /// </summary>
        public long HomeLengthTicks { get; set; }
        public long AwayLengthTicks { get; set; }
        public string VehicleRegistrationNumberLabel { get; set; }
        public bool IsAccommodationModifiedByUser { get; set; }
        public decimal AlimonyDeduction { get; set; }
        public bool IsTripSettled { get; set; }
        public bool IsMultiCurrency { get; set; }
        public bool IsDestinationCountryModifiedByUser { get; set; }
        public bool IsTemporaryTrip { get; set; }
        public bool ManyDestinationCountries { get; set; }
        /// <summary>
        /// Both generation modes are nullable ints with no enum here, so null and each number are
        /// distinct states in Equals.
        /// </summary>
        public int? HomlandPartGenerationMode { get; set; }
        public int? ForeignCountryPartGenerationMode { get; set; }
        /// <summary>
        /// Null when the trip has no TMS trip id, and lifted equality treats two nulls as equal.
        /// </summary>
        public long? TmsTripId { get; set; }
        public EntitySource Source { get; set; }
        public int DriverEntityId { get; set; }
        public virtual DriverEntity Driver { get; set; }
        /// <summary>
        /// Nullable, so a trip may have no single destination country.
        /// </summary>
        public int? DestinationCountryEntityId { get; set; }
        public virtual CountryDictionaryEntity DestinationCountry { get; set; }
        /// <summary>
        /// The child lists may be null until they are loaded or assigned, and Equals never touches
        /// them.
        /// </summary>
        public virtual List<TripItemEntity> TripItems { get; set; }
        public virtual List<TripPartEntity> TripParts { get; set; }
        public virtual List<TripInvoicesEntity> TripInvoices { get; set; }
        public virtual List<TripLoanEntity> TripLoans { get; set; }
        public virtual List<TripAccommodationEntity> TripAccommodations { get; set; }

        public bool Equals(TripEntity other)
        {
            // Strings use static string.Equals, which is ordinal and accepts nulls. HomeLength and
            // AwayLength compare through their tick values, so this is the same as comparing the
            // two tick columns.
            return other != null && TripEntityId == other.TripEntityId && string.Equals(Number, other.Number) && string.Equals(TripTarget, other.TripTarget) && string.Equals(TripNumberPattern, other.TripNumberPattern) && StartDate == other.StartDate && FinishDate == other.FinishDate && ExchangeRateDate == other.ExchangeRateDate && CalculationDate == other.CalculationDate && SettlementMonth == other.SettlementMonth && AmountAllowance == other.AmountAllowance && AmountAccommodations == other.AmountAccommodations && AmountInvoices == other.AmountInvoices && AmountLoans == other.AmountLoans && HomeLength == other.HomeLength && AwayLength == other.AwayLength && string.Equals(VehicleRegistrationNumberLabel, other.VehicleRegistrationNumberLabel) && IsAccommodationModifiedByUser == other.IsAccommodationModifiedByUser && AlimonyDeduction == other.AlimonyDeduction && IsTripSettled == other.IsTripSettled && IsMultiCurrency == other.IsMultiCurrency && IsDestinationCountryModifiedByUser == other.IsDestinationCountryModifiedByUser && IsTemporaryTrip == other.IsTemporaryTrip && ManyDestinationCountries == other.ManyDestinationCountries && HomlandPartGenerationMode == other.HomlandPartGenerationMode && ForeignCountryPartGenerationMode == other.ForeignCountryPartGenerationMode && TmsTripId == other.TmsTripId && Source == other.Source && DriverEntityId == other.DriverEntityId && DestinationCountryEntityId == other.DestinationCountryEntityId;
        }

        public override bool Equals(object obj)
        {
            // A derived type never equals a TripEntity because the runtime types must match.
            return obj != null && obj.GetType() == GetType() && Equals((TripEntity)obj);
        }

        public override int GetHashCode()
        {
            return TripEntityId.GetHashCode();
        }
    }
}
