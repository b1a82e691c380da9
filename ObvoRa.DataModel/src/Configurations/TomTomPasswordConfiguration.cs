/*
 * Holds a password as a plain string setting through the configuration base; ParseValue returns
 * the text exactly, and the default is an empty string.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class TomTomPasswordConfiguration : ConfigurationValueBase<string>
    {
        public TomTomPasswordConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("TomTomPasswordConfiguration");

        public override string DefaultValue => string.Empty;

        protected override string ParseValue(string value)
        {
            // The text comes back character for character, with no trimming.
            return value;
        }
    }
}
