/*
 * Remembers the last position as plain text under the key "RecentPositionEntry", with an empty
 * string as the default.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations;

namespace ObvoRa.DataModel.RecentEntries
{
    public class RecentPositionEntry : RecentEntryValueBase<string>
    {
        public RecentPositionEntry(IUnitOfWorkFactory unitOfWorkFactory) 
            : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("RecentPositionEntry");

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
