/*
 * Stores one ordered list of eight priority countries as eight required foreign keys, each paired
 * with its navigation property. Equals compares the key and the eight ids slot by slot, so the
 * same countries in a different order make two configurations unequal. The hash comes from the key
 * alone.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// The eight countries listed first when choosing trip countries.
    /// </summary>
    public class TripCountriesConfigurationEntity : EntityDefaultFieldsWithCustomerId, IEquatable<TripCountriesConfigurationEntity>
    {
        public int TripCountriesConfigurationEntityId { get; set; }
        /// <summary>
        /// All eight ids are non-nullable ints, so every slot must name a country; nothing here
        /// prevents one country from filling two slots.
        /// </summary>
        public int PriorityCountry1Id { get; set; }
        public virtual CountryDictionaryEntity PriorityCountry1 { get; set; }
        public int PriorityCountry2Id { get; set; }
        public virtual CountryDictionaryEntity PriorityCountry2 { get; set; }
        public int PriorityCountry3Id { get; set; }
        public virtual CountryDictionaryEntity PriorityCountry3 { get; set; }
        public int PriorityCountry4Id { get; set; }
        public virtual CountryDictionaryEntity PriorityCountry4 { get; set; }
        public int PriorityCountry5Id { get; set; }
        public virtual CountryDictionaryEntity PriorityCountry5 { get; set; }
        public int PriorityCountry6Id { get; set; }
        public virtual CountryDictionaryEntity PriorityCountry6 { get; set; }
        public int PriorityCountry7Id { get; set; }
        public virtual CountryDictionaryEntity PriorityCountry7 { get; set; }
        public int PriorityCountry8Id { get; set; }
        public virtual CountryDictionaryEntity PriorityCountry8 { get; set; }

        public bool Equals(TripCountriesConfigurationEntity other)
        {
            // Navigation properties are ignored, so two configurations with the same ids are equal
            // even if their loaded country objects differ.
            return other != null && TripCountriesConfigurationEntityId == other.TripCountriesConfigurationEntityId && PriorityCountry1Id == other.PriorityCountry1Id && PriorityCountry2Id == other.PriorityCountry2Id && PriorityCountry3Id == other.PriorityCountry3Id && PriorityCountry4Id == other.PriorityCountry4Id && PriorityCountry5Id == other.PriorityCountry5Id && PriorityCountry6Id == other.PriorityCountry6Id && PriorityCountry7Id == other.PriorityCountry7Id && PriorityCountry8Id == other.PriorityCountry8Id;
        }

        public override bool Equals(object obj)
        {
            // Requires the exact same runtime type before the typed comparison runs.
            return obj != null && obj.GetType() == GetType() && Equals((TripCountriesConfigurationEntity)obj);
        }

        public override int GetHashCode()
        {
            return TripCountriesConfigurationEntityId.GetHashCode();
        }
    }
}
