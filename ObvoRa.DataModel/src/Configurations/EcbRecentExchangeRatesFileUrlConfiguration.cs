/*
 * Follows the same pattern as the full-history URL setting, but its default points to the shorter
 * recent-history file.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class EcbRecentExchangeRatesFileUrlConfiguration: ConfigurationValueBase<string>
    {
        public EcbRecentExchangeRatesFileUrlConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("EcbRecentExchangeRatesFileUrlConfiguration"); }
        }

        public override string DefaultValue { get { return "https://www.ecb.europa.eu/stats/eurofxref/eurofxref-hist-90d.xml";  } }

        protected override string ParseValue(string value)
        {
            // Stored text is returned as is, with no trimming or URL check, so any typo is used
            // verbatim.
            return value;
        }
    }
}
