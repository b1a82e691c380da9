/*
 * Holds a base address as plain text under a fixed key, passes stored text through unchanged and
 * falls back to a built-in address.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class NbpExchangeRateUrlConfiguration : ConfigurationValueBase<string>
    {
        public override ConfigurationName ConfigurationName => new ConfigurationName("NbpExchangeRateUrlConfiguration");
        /// <summary>
        /// The built-in default ends with a slash; text stored in its place is returned exactly as
        /// typed, with no slash added.
        /// </summary>
        public override string DefaultValue => "https://static.nbp.pl/dane/kursy/xml/";

        public NbpExchangeRateUrlConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        protected override string ParseValue(string value)
        {
            return value;
        }
    }
}
