/*
 * String setting that holds a password and defaults to an empty string. ParseValue returns the
 * saved text unchanged, so any whitespace in it is kept.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class HollandPasswordConfiguration : ConfigurationValueBase<string>
    {
        public HollandPasswordConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("HollandPasswordConfiguration"); }
        }

        public override string DefaultValue { get { return string.Empty; } }

        protected override string ParseValue(string value)
        {
            return value;
        }
    }
}
