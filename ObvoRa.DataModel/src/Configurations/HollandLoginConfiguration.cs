/*
 * String setting that holds a login and defaults to an empty string. The stored text is returned
 * exactly as saved, with no trimming or validation.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class HollandLoginConfiguration : ConfigurationValueBase<string>
    {
        public HollandLoginConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("HollandLoginConfiguration"); }
        }

        public override string DefaultValue { get { return string.Empty; } }

        protected override string ParseValue(string value)
        {
            return value;
        }
    }
}
