/*
 * Enum setting that chooses the country source for generated trips. Its three choices are offered
 * under their description texts, mapped to enum members. Stored text is matched against the enum
 * member names, and empty or unknown text falls back to FromTacho.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Helpers;

namespace ObvoRa.DataModel.Configurations
{
    public class GeneratedTripCountrySourceConfiguration : DictionaryConfigurationValueBase<GeneratedTripCountrySourceType>
    {
        private readonly Dictionary<string, GeneratedTripCountrySourceType> _availableValues;

        public GeneratedTripCountrySourceConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(new ConfigurationStorageProvider(unitOfWorkFactory))
        {
            // Keys come from GetDescription, so two members with the same description would make
            // this initializer throw ArgumentException during construction.
            _availableValues = new Dictionary<string, GeneratedTripCountrySourceType>
            {
                {GeneratedTripCountrySourceType.FromTacho.GetDescription(), GeneratedTripCountrySourceType.FromTacho },
                {GeneratedTripCountrySourceType.FromGps.GetDescription(), GeneratedTripCountrySourceType.FromGps},
                {GeneratedTripCountrySourceType.MixMode.GetDescription(), GeneratedTripCountrySourceType.MixMode },
            };
        }

        public override IDictionary<string, GeneratedTripCountrySourceType> AvailableValues
        {
            get { return _availableValues; }
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("GeneratedTripCountrySourceConfiguration"); }
        }

        public override GeneratedTripCountrySourceType DefaultValue
        {
            get { return GeneratedTripCountrySourceType.FromTacho; }
        }

        protected override GeneratedTripCountrySourceType ParseValue(string value)
        {
            // A null or empty stored value gives FromTacho, the same as DefaultValue.
            if (String.IsNullOrEmpty(value))
                return GeneratedTripCountrySourceType.FromTacho;

            foreach (var item in Enum.GetValues(typeof(GeneratedTripCountrySourceType)))
            {
                // Matching is by member name and is case-sensitive: "FromGps" gives FromGps, while
                // "fromgps" matches nothing and falls through.
                if (item.ToString() == value)
                {
                    return (GeneratedTripCountrySourceType)item;
                }
            }

            // Any text that names no member also ends up as FromTacho, so bad input never causes
            // an exception here.
            return GeneratedTripCountrySourceType.FromTacho;

        }
    }
}
