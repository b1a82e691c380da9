/*
 * Holds the URL of the full exchange-rate history file as a string setting with a fixed public
 * default. A stored value is passed through ParseValue unchanged.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class EcbExchangeRatesFileUrlConfiguration: ConfigurationValueBase<string>
    {
        public EcbExchangeRatesFileUrlConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("EcbExchangeRatesFileUrlConfiguration"); }
        }

        /// <summary>
        /// Returns the same fixed URL on every read, so only a stored value can change it.
        /// </summary>
        public override string DefaultValue { get { return "https://www.ecb.europa.eu/stats/eurofxref/eurofxref-hist.xml"; } }

        protected override string ParseValue(string value)
        {
            return value;
        }
    }
}
