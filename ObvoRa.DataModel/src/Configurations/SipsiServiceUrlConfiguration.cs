/*
 * Reads a service address as an unparsed string; unlike the other string settings here, its
 * default is a fixed, non-empty address rather than an empty string.
 */
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class SipsiServiceUrlConfiguration : ConfigurationValueBase<string>
    {
        public SipsiServiceUrlConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
               this.DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("SipsiServiceUrlConfiguration");

        public override string DefaultValue => "https://www.sipsi.travail.gouv.fr/api/";

        protected override string ParseValue(string value)
        {
            // Returned without trimming or URI validation, so a malformed address only fails where
            // it is used.
            return value;
        }
    }
}
