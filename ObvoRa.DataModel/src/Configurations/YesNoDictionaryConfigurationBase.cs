/*
 * The shared base for yes/no settings over any storage provider. Localized No and Yes labels map
 * to false and true, and the default is false. Stored text is read with bool.Parse, so "True"
 * parses but "Yes" throws and the value falls back to the default.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Configurations.Interfaces;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Configurations
{
    public abstract class YesNoDictionaryConfigurationBase : DictionaryConfigurationValueBase<bool>
    {
        readonly Dictionary<string, bool> _availableValues = new Dictionary<string, bool>
        {
            { Resources.No, false },
            { Resources.Yes, true }
        };

        protected YesNoDictionaryConfigurationBase(IConfigurationStorageProvider configurationStorageProvider) : base(configurationStorageProvider)
        {
        }

        public override IDictionary<string, bool> AvailableValues => _availableValues;

        public override bool DefaultValue => false;

        protected override bool ParseValue(string value)
        {
            return bool.Parse(value);
        }
    }
}
