/*
 * Enum setting with three choices shown under fixed display labels. Stored text is converted back
 * with Enum.Parse, and the default is Off.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Trips;
using System;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Configurations
{
    public class SanitarityModeConfiguration : DictionaryConfigurationValueBase<TripSanitarityMode>
    {
        /// <summary>
        /// The labels serve only as display keys. ParseValue works from member names, so a label
        /// saved as the value would not parse.
        /// </summary>
        private readonly Dictionary<string, TripSanitarityMode> _availableValues = new Dictionary<string, TripSanitarityMode>
        {
            { "Nie naliczaj sanitariatów", TripSanitarityMode.Off },
            { "Wg liczby diet", TripSanitarityMode.CalculateByTripParts },
            { "Na koniec dnia", TripSanitarityMode.CalculateByDays },
        };

        public SanitarityModeConfiguration(IUnitOfWorkFactory unitOfWorkFactory):base(new ConfigurationStorageProvider(unitOfWorkFactory))
        {
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("SanitarityModeConfiguration"); }
        }

        public override IDictionary<string, TripSanitarityMode> AvailableValues {
            get { return _availableValues; }
        }

        public override TripSanitarityMode DefaultValue {
            get { return TripSanitarityMode.Off; }
        }

        protected override TripSanitarityMode ParseValue(string value)
        {
            // Exact member names such as "CalculateByDays" parse. Unknown text throws
            // ArgumentException and null throws ArgumentNullException, instead of yielding Off.
            return (TripSanitarityMode)Enum.Parse(typeof(TripSanitarityMode), value);
        }
    }
}
