/*
 * Holds a reminder lead time under a fixed key, parses it with TimeSpan.Parse and defaults to
 * seven days.
 */
using System;
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class RemindTimeUserAlertConfiguration : ConfigurationValueBase<TimeSpan>
    {
        public RemindTimeUserAlertConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("RemindTimeUserAlertConfiguration");
        public override TimeSpan DefaultValue => new TimeSpan(7, 0, 0, 0);

        protected override TimeSpan ParseValue(string value)
        {
            // Text such as "1.00:00:00" parses to one day and "00:30:00" to thirty minutes;
            // malformed text throws FormatException.
            return TimeSpan.Parse(value);
        }
    }
}
