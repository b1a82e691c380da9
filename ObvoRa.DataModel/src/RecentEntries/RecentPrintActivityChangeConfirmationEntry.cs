/*
 * Remembers a yes/no choice stored as text under a key equal to the class name, with false as the
 * default.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations;

namespace ObvoRa.DataModel.RecentEntries
{
    public class RecentPrintActivityChangeConfirmationEntry : RecentEntryValueBase<bool>
    {
        public RecentPrintActivityChangeConfirmationEntry(IUnitOfWorkFactory unitOfWorkFactory) 
            : base(unitOfWorkFactory)
        {
             DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("RecentPrintActivityChangeConfirmationEntry");
        
        public override bool DefaultValue => false;
        
        /// <summary>
        /// bool.Parse accepts "true" or "false" in any letter case and throws on any other text.
        /// </summary>
        protected override bool ParseValue(string value)
        {
            return bool.Parse(value);
        }
    }
}
