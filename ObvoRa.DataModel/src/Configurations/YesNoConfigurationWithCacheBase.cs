/*
 * A yes/no base on ConfigurationValueBase that reads stored text with bool.Parse. bool.Parse
 * accepts "True" or "False" in any letter case and throws on other text.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Configurations
{
    public abstract class YesNoConfigurationWithCacheBase : ConfigurationValueBase<bool>
    {
        readonly Dictionary<string, bool> _availableValues = new Dictionary<string, bool>
        {
            { Resources.No, false },
            { Resources.Yes, true }
        };

        protected YesNoConfigurationWithCacheBase(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
        }

        /// <summary>
        /// Maps the localized Yes and No labels to true and false; this is a new member, not an
        /// override.
        /// </summary>
        public IDictionary<string, bool> AvailableValues => _availableValues;

        protected override bool ParseValue(string value)
        {
            return bool.Parse(value);
        }
    }
}
