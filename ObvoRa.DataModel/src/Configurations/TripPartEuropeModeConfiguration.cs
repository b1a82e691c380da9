/*
 * The setting for how trip parts within Europe are generated. It offers Group, Mix or Skip under
 * fixed labels, and Mix is the default.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Trips.TripParts;

namespace ObvoRa.DataModel.Configurations
{
    public class TripPartEuropeModeConfiguration : DictionaryConfigurationValueBase<TripPartGenerationMode>
    {
        public TripPartEuropeModeConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(new ConfigurationStorageProvider(unitOfWorkFactory))
        {
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("TripPartEuropeModeConfiguration");

        readonly Dictionary<string, TripPartGenerationMode> _availableValues = new Dictionary<string, TripPartGenerationMode> { { "Wg godzin z całego miesiąca", TripPartGenerationMode.Group }, { "Wg godzin pobytu za granicą w obrębie 24 godzin", TripPartGenerationMode.Mix }, { "Nie twórz zbiorczych diet zagranicznych", TripPartGenerationMode.Skip } };
        public override IDictionary<string, TripPartGenerationMode> AvailableValues => _availableValues;

        public override TripPartGenerationMode DefaultValue => TripPartGenerationMode.Mix;

        /// <summary>
        /// Stored strings are enum names. Enum.Parse also accepts other TripPartGenerationMode
        /// names such as Single, but the base returns such a value only if it is among the three
        /// listed; otherwise it returns the default.
        /// </summary>
        protected override TripPartGenerationMode ParseValue(string value)
        {
            return (TripPartGenerationMode)System.Enum.Parse(typeof(TripPartGenerationMode), value);
        }
    }
}
