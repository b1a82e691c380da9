/*
 * Remembers the last accepted place as plain text under the key "RecentAcceptedPlaceEntry", with
 * an empty string as the default.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations;

namespace ObvoRa.DataModel.RecentEntries
{
    public class RecentAcceptedPlaceEntry : RecentEntryValueBase<string>
    {
        public RecentAcceptedPlaceEntry(IUnitOfWorkFactory unitOfWorkFactory) 
            : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("RecentAcceptedPlaceEntry");

        public override string DefaultValue => string.Empty;
        
        /// <summary>
        /// The stored text is the value, so no conversion is needed.
        /// </summary>
        protected override string ParseValue(string value)
        {
            return value;
        }
    }
}
