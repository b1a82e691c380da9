/*
 * Holds an address template as plain text under a fixed key, returns stored text unchanged and
 * uses a built-in template as the default.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class NbpExchangeRatesFolderUrlConfiguration : ConfigurationValueBase<string>
    {
        public override ConfigurationName ConfigurationName => new ConfigurationName("NbpExchangeRatesFolderUrlConfiguration");
        /// <summary>
        /// The default contains a {0} composite-format placeholder, so it is a template to be
        /// filled in rather than a complete address.
        /// </summary>
        public override string DefaultValue => "https://static.nbp.pl/dane/kursy/xml/dir{0}.txt";

        public NbpExchangeRatesFolderUrlConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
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
