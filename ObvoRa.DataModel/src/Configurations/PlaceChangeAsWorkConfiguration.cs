/*
 * Offers a choice among four PlaceChangeAsWork options, each shown under a localized label. The
 * choice is persisted through a ConfigurationStorageProvider, and Always is the default.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Configurations
{
    public class PlaceChangeAsWorkConfiguration : DictionaryConfigurationValueBase<PlaceChangeAsWork>
    {
        /// <summary>
        /// Built per instance from resource strings, so the labels follow the culture current at
        /// construction; two resources with identical text would make the initializer throw
        /// ArgumentException.
        /// </summary>
        private readonly Dictionary<string, PlaceChangeAsWork> _availableValues = new Dictionary<string, PlaceChangeAsWork>
        {
            { Resources.PlaceChangeAsWorkNo, PlaceChangeAsWork.No },
            { Resources.PlaceChangeAsWorkAlways, PlaceChangeAsWork.Always },
            { Resources.PlaceChangeAsWorkSkipFerryTrain, PlaceChangeAsWork.SkipFerryTrain },
            { Resources.PlaceChangeAsWorkOnlyNotManual, PlaceChangeAsWork.OnlyNotManual }
        };

        public PlaceChangeAsWorkConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(new ConfigurationStorageProvider(unitOfWorkFactory))
        {
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("PlaceChangeAsWorkConfiguration");
        public override PlaceChangeAsWork DefaultValue => PlaceChangeAsWork.Always;
        public override IDictionary<string, PlaceChangeAsWork> AvailableValues => _availableValues;

        protected override PlaceChangeAsWork ParseValue(string value)
        {
            // Parsing is case-sensitive because no ignoreCase argument is passed, so the stored
            // text must match a member name exactly or be its numeric value.
            return (PlaceChangeAsWork) System.Enum.Parse(typeof(PlaceChangeAsWork), value);
        }
    }
}
