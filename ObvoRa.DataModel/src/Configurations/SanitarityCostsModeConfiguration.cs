/*
 * Enum setting with two choices, each offered under a fixed display label. Stored text is turned
 * back into the enum by Enum.Parse, and EuropeMode is the default.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Trips;
using System;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Configurations
{
    public class SanitarityCostsModeConfiguration : DictionaryConfigurationValueBase<TripSanitarityCostMode>
    {
        /// <summary>
        /// The labels are the dictionary keys and must stay distinct. ParseValue expects enum
        /// member names, not these labels.
        /// </summary>
        private readonly Dictionary<string, TripSanitarityCostMode> _availableValues = new Dictionary<string, TripSanitarityCostMode>
        {
            { "Wg stawki ogólnej", TripSanitarityCostMode.EuropeMode },
            { "Wg państw", TripSanitarityCostMode.CountryMode },
         };

        public SanitarityCostsModeConfiguration(IUnitOfWorkFactory unitOfWorkFactory):base(new ConfigurationStorageProvider(unitOfWorkFactory))
        {
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("SanitarityCostsModeConfiguration"); }
        }

        public override IDictionary<string, TripSanitarityCostMode> AvailableValues {
            get { return _availableValues; }
        }

        public override TripSanitarityCostMode DefaultValue {
            get { return TripSanitarityCostMode.EuropeMode; }
        }

        protected override TripSanitarityCostMode ParseValue(string value)
        {
            // Enum.Parse is case-sensitive here: "CountryMode" works, but "countrymode" or a label
            // throws ArgumentException. Numeric text such as "1" is accepted even when no member
            // has that value.
            return (TripSanitarityCostMode)Enum.Parse(typeof(TripSanitarityCostMode), value);
        }
    }
}
