/*
 * Offers five sources for the accommodation country, shown under localized labels, stored through
 * a ConfigurationStorageProvider and defaulting to Mix. The nested CountrySource enum is also the
 * value type that the OnlyDelegation subclass fixes.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Configurations
{
    public class TripAccomodationCountrySourceConfiguration : DictionaryConfigurationValueBase<TripAccomodationCountrySourceConfiguration.CountrySource>
    {
        /// <summary>
        /// Built per instance from resources at construction; identical label text for two entries
        /// would make the initializer throw ArgumentException.
        /// </summary>
        private readonly Dictionary<string, CountrySource> _availableValues = new Dictionary<string, CountrySource>
        {
            { Resources.CountrySourceDelegation, CountrySource.Delegation },
            { Resources.CountrySourceCard, CountrySource.Card },
            { Resources.CountrySourceMix, CountrySource.Mix },
            { Resources.CountrySourceDestinationCountry, CountrySource.DestinationCountry },
            { Resources.CountrySourceDestinationCountryWithoutPoland, CountrySource.DestinationCountryWithoutPoland }
        };

        public TripAccomodationCountrySourceConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(new ConfigurationStorageProvider(unitOfWorkFactory))
        {
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("TripAccomodationCountrySourceConfiguration");
        public override IDictionary<string, CountrySource> AvailableValues => _availableValues;
        public override CountrySource DefaultValue => CountrySource.Mix;

        protected override CountrySource ParseValue(string value)
        {
            // The true argument makes parsing case-insensitive, so "mix", "MIX" and "3" all give
            // Mix.
            return (CountrySource) System.Enum.Parse(typeof(CountrySource), value, true);
        }

        /// <summary>
        /// The explicit numbers matter because stored numeric text parses to the member with that
        /// number; renumbering would change what saved values mean.
        /// </summary>
        public enum CountrySource
        {
            Delegation = 1,
            Card = 2,
            Mix = 3,
            DestinationCountry = 4,
            DestinationCountryWithoutPoland = 5
        }
    }
}
