/*
 * String setting that holds a login and defaults to an empty string. ParseValue does no
 * conversion, so callers receive exactly the text that was saved.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class ImiLoginConfiguration : ConfigurationValueBase<string>
    {
        public ImiLoginConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("ImiLoginConfiguration"); }
        }

        public override string DefaultValue { get { return string.Empty; } }

        protected override string ParseValue(string value)
        {
            return value;
        }
    }
}
