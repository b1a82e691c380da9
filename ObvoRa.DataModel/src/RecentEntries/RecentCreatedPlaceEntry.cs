/*
 * Remembers the last created place as plain text under the key "RecentCreatedPlaceEntry", with an
 * empty string as the default.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations;

namespace ObvoRa.DataModel.RecentEntries
{
    public class RecentCreatedPlaceEntry : RecentEntryValueBase<string>
    {
        public RecentCreatedPlaceEntry(IUnitOfWorkFactory unitOfWorkFactory) 
            : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("RecentCreatedPlaceEntry");

        public override string DefaultValue => string.Empty;
        
        /// <summary>
        /// The stored text is returned unchanged.
        /// </summary>
        protected override string ParseValue(string value)
        {
            return value;
        }
    }
}
