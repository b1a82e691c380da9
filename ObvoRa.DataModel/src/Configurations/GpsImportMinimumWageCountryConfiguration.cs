/*
 * Holds a free-text setting under a fixed key. The stored text comes back unchanged from
 * ParseValue, and the default is an empty string.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class GpsImportMinimumWageCountryConfiguration : ConfigurationValueBase<string>
    {
        public GpsImportMinimumWageCountryConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("GpsImportMinimumWageCountryConfiguration");
        public override string DefaultValue => string.Empty;

        /// <summary>
        /// No trimming or validation happens here, so whatever text was stored reaches callers
        /// exactly as it was saved.
        /// </summary>
        protected override string ParseValue(string value)
        {
            return value;
        }
    }
}
