/*
 * Holds a login as a plain string setting through the unit-of-work configuration base, returning
 * the text unchanged and defaulting to empty.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class TomTomLoginConfiguration : ConfigurationValueBase<string>
    {
        public TomTomLoginConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("TomTomLoginConfiguration");

        public override string DefaultValue => string.Empty;

        protected override string ParseValue(string value)
        {
            // No trimming happens, so " user" and "user" are different values.
            return value;
        }
    }
}
