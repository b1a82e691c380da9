/*
 * Entity Framework entity holding a rate value that applies to a duration, in an optional
 * currency, effective from a start date.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ObvoRa.DataAccess.Entities {
    public class TripPartRateEntity {
        /// <summary>
        /// Besides being the key, the id also gets its own unique non-clustered index.
        /// </summary>
        [Required, Key, Index(IsUnique = true, IsClustered = false)]
        public long TripPartRateEntityId { get; set; }

        public long DurationForRate { get; set; }

        public int? RateCurrencyId { get; set; }
        public virtual CurrencyDictionaryEntity RateCurrency { get; set; }

        public decimal RateValue { get; set; }

        public DateTime RateDateFrom { get; set; }

        public TripPartRateEntity() { }

    }
}
