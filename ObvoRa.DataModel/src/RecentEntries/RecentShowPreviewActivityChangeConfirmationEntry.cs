/*
 * Remembers a yes/no choice stored as text under a key equal to the class name, with false as the
 * default.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations;

namespace ObvoRa.DataModel.RecentEntries
{
    public class RecentShowPreviewActivityChangeConfirmationEntry : RecentEntryValueBase<bool>
    {
        public RecentShowPreviewActivityChangeConfirmationEntry(IUnitOfWorkFactory unitOfWorkFactory) 
            : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("RecentShowPreviewActivityChangeConfirmationEntry");
        
        public override bool DefaultValue => false;
        
        /// <summary>
        /// bool.Parse throws on stored text other than true or false, in any letter case.
        /// </summary>
        protected override bool ParseValue(string value)
        {
            return bool.Parse(value);
        }
    }
}
