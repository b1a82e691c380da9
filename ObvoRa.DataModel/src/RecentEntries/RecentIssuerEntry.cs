/*
 * Remembers the last issuer as plain text under the key "RecentIssuerEntry", with an empty string
 * as the default.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations;

namespace ObvoRa.DataModel.RecentEntries
{
    public class RecentIssuerEntry : RecentEntryValueBase<string>
    {
        public RecentIssuerEntry(IUnitOfWorkFactory unitOfWorkFactory) 
            : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("RecentIssuerEntry");

        public override string DefaultValue => string.Empty;
        
        /// <summary>
        /// No parsing is needed, because the stored text is the value.
        /// </summary>
        protected override string ParseValue(string value)
        {
            return value;
        }
    }
}
