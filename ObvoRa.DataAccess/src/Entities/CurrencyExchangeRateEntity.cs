/*
 * Maps one exchange rate row for a currency and a date, with an index on its source, and compares
 * rows by every scalar column.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// An exchange rate of one currency on one day from one source.
    /// </summary>
    public class CurrencyExchangeRateEntity : EntityDefaultFieldsWithCustomerId, IEquatable<CurrencyExchangeRateEntity>
    {
        public int CurrencyExchangeRateEntityId { get; set; }
        /// <summary>
        /// decimal == ignores scale, so 4.30 and 4.3 count as the same rate in Equals.
        /// </summary>
        public decimal CurrencyRate { get; set; }
        public DateTime CurrencyDate { get; set; }
        /// <summary>
        /// Converter is an int stored beside the rate; nothing here applies it to CurrencyRate.
        /// </summary>
        public int Converter { get; set; }
        public bool AddedManually { get; set; }
        /// <summary>
        /// An Index with no IsUnique set gives a non-unique index, so many rows may share a source
        /// while filters on the source can use it.
        /// </summary>
        [Index]
        public CurrencyExchangeRateSourceType ExchangeRateSource { get; set; }
        public string TableNumber { get; set; }
        public int CurrencyId { get; set; }
        public virtual CurrencyDictionaryEntity Currency { get; set; }

        public bool Equals(CurrencyExchangeRateEntity other)
        {
            return other != null && CurrencyExchangeRateEntityId == other.CurrencyExchangeRateEntityId && CurrencyRate == other.CurrencyRate && CurrencyDate == other.CurrencyDate && Converter == other.Converter && AddedManually == other.AddedManually && ExchangeRateSource == other.ExchangeRateSource && string.Equals(TableNumber, other.TableNumber) && CurrencyId == other.CurrencyId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((CurrencyExchangeRateEntity)obj);
        }

        public override int GetHashCode()
        {
            // The hash uses only the id.
            return CurrencyExchangeRateEntityId.GetHashCode();
        }
    }
}
