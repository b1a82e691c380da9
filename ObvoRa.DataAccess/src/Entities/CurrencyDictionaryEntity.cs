/*
 * Maps a currency row and compares currencies by id, code, name, display priority and exchangeable
 * flag.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// A currency of the dictionary.
    /// </summary>
    public class CurrencyDictionaryEntity : EntityDefaultFieldsWithCustomerId, IEquatable<CurrencyDictionaryEntity>
    {
        /// <summary>
        /// CountryDictionaryEntity.CurrencyId and CurrencyExchangeRateEntity.CurrencyId point at
        /// these ids; the Currencies and CurrencyType enums name some of them, with EUR as 2 in
        /// both.
        /// </summary>
        public int CurrencyDictionaryEntityId { get; set; }
        public string CurrencyCode { get; set; }
        public string CurrencyName { get; set; }
        /// <summary>
        /// A plain int; nothing here keeps it unique.
        /// </summary>
        public int DisplayOrderPriority { get; set; }
        public bool IsExchangeable { get; set; }

        public bool Equals(CurrencyDictionaryEntity other)
        {
            return other != null && CurrencyDictionaryEntityId == other.CurrencyDictionaryEntityId && string.Equals(CurrencyCode, other.CurrencyCode) && string.Equals(CurrencyName, other.CurrencyName) && DisplayOrderPriority == other.DisplayOrderPriority && IsExchangeable == other.IsExchangeable;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((CurrencyDictionaryEntity)obj);
        }

        public override int GetHashCode()
        {
            return CurrencyDictionaryEntityId.GetHashCode();
        }
    }
}
