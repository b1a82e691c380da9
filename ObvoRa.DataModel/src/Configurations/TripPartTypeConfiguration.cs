/*
 * The trip part type setting, stored as a plain integer 1, 2 or 3, each paired with a localized
 * label; it defaults to 1.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Configurations
{
    public class TripPartTypeConfiguration : DictionaryConfigurationValueBase<int>
    {
        public TripPartTypeConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(new ConfigurationStorageProvider(unitOfWorkFactory))
        {
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("TripPartTypeConfiguration");

        readonly Dictionary<string, int> _availableValues = new Dictionary<string, int> { { Resources.TripPartGenerationModeGroup, 1 }, { Resources.TripPartGenerationModeSingle, 2 }, { Resources.TripPartGenerationModeMix, 3 } };
        public override IDictionary<string, int> AvailableValues => _availableValues;

        public override int DefaultValue => 1;

        /// <summary>
        /// int.Parse reads the stored digits. "4" parses but is not allowed, so 1 is returned;
        /// non-numeric text throws and also ends in 1.
        /// </summary>
        protected override int ParseValue(string value)
        {
            return int.Parse(value);
        }
    }
}
