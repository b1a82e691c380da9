/*
 * Remembers a yes/no choice stored as text, with true as the default.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations;

namespace ObvoRa.DataModel.RecentEntries
{
    public class RecentPrintTimesheetForPeriodEntry : RecentEntryValueBase<bool>
    {
        public RecentPrintTimesheetForPeriodEntry(IUnitOfWorkFactory unitOfWorkFactory) 
            : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        /// <summary>
        /// Stored values are found by this exact key string, so changing it would stop finding
        /// values saved before.
        /// </summary>
        public override ConfigurationName ConfigurationName => new ConfigurationName("RecentPrintTimesheetForPeriodEntrs");

        public override bool DefaultValue => true;
        
        /// <summary>
        /// bool.Parse throws on any text other than true or false.
        /// </summary>
        protected override bool ParseValue(string value)
        {
            return bool.Parse(value);
        }
    }
}
