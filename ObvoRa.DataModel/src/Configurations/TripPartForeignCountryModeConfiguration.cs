/*
 * The setting for how trip parts in foreign countries are generated. It offers Group, Single and
 * Mix with localized labels, and Group is the default.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Trips.TripParts;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Configurations
{
    public class TripPartForeignCountryModeConfiguration : DictionaryConfigurationValueBase<TripPartGenerationMode>
    {
        public TripPartForeignCountryModeConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(new ConfigurationStorageProvider(unitOfWorkFactory))
        {

        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("TripPartForeignCountryModeConfiguration");

        readonly Dictionary<string, TripPartGenerationMode> _availableValues = new Dictionary<string, TripPartGenerationMode> { { Resources.TripPartGenerationForeignModeGroup, TripPartGenerationMode.Group }, { Resources.TripPartGenerationForeignModeSingle, TripPartGenerationMode.Single }, { Resources.TripPartGenerationForeignModeMix, TripPartGenerationMode.Mix } };
        public override IDictionary<string, TripPartGenerationMode> AvailableValues => _availableValues;

        public override TripPartGenerationMode DefaultValue => TripPartGenerationMode.Group;

        /// <summary>
        /// The stored enum name is parsed back here. A name outside these three, such as Skip,
        /// parses but is replaced by Group in the base class. An unknown name throws and is logged
        /// there before Group is returned.
        /// </summary>
        protected override TripPartGenerationMode ParseValue(string value)
        {
            return (TripPartGenerationMode)System.Enum.Parse(typeof(TripPartGenerationMode), value);
        }
    }
}
