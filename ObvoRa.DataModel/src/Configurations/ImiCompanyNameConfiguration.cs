/*
 * String setting for a company name that defaults to an empty string. ParseValue hands back the
 * stored text verbatim, including any surrounding whitespace.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class ImiCompanyNameConfiguration : ConfigurationValueBase<string>
    {
        public ImiCompanyNameConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("ImiCompanyNameConfiguration"); }
        }

        public override string DefaultValue { get { return string.Empty; } }

        protected override string ParseValue(string value)
        {
            return value;
        }
    }
}
