/*
 * Holds free text as a string setting whose ParseValue returns the configuration value unchanged,
 * with an empty default and DefaultIfEmpty set at construction.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class TomTomCommentConfiguration : ConfigurationValueBase<string>
    {
        public TomTomCommentConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
            this.DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("TomTomCommentConfiguration");

        public override string DefaultValue => string.Empty;

        protected override string ParseValue(string value)
        {
            // Line breaks and spaces in the text pass through untouched.
            return value;
        }
    }
}
