/*
 * Maps a country row linked to a currency through CurrencyId, and compares countries by every
 * scalar column.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// A country of the dictionary; NationId is the tachograph nation code.
    /// </summary>
    public class CountryDictionaryEntity : EntityDefaultFieldsWithCustomerId, IEquatable<CountryDictionaryEntity>
    {
        public int CountryDictionaryEntityId { get; set; }
        public string CountryName { get; set; }
        public string CountryCode { get; set; }
        public string Alias { get; set; }
        public int NationId { get; set; }
        /// <summary>
        /// Homeland and IsPriorityCountry are separate flags; nothing here stops several rows from
        /// setting either one.
        /// </summary>
        public bool Homeland { get; set; }
        public bool IsPriorityCountry { get; set; }
        /// <summary>
        /// Not nullable, so each country must point at a currency row; the Currencies enum names
        /// such ids.
        /// </summary>
        public int CurrencyId { get; set; }
        public virtual CurrencyDictionaryEntity Currency { get; set; }

        public bool Equals(CountryDictionaryEntity other)
        {
            // The Currency navigation is left out, and CurrencyId stands for it.
            return other != null && CountryDictionaryEntityId == other.CountryDictionaryEntityId && string.Equals(CountryName, other.CountryName) && string.Equals(CountryCode, other.CountryCode) && string.Equals(Alias, other.Alias) && NationId == other.NationId && Homeland == other.Homeland && IsPriorityCountry == other.IsPriorityCountry && CurrencyId == other.CurrencyId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((CountryDictionaryEntity)obj);
        }

        public override int GetHashCode()
        {
            return CountryDictionaryEntityId.GetHashCode();
        }
    }
}
