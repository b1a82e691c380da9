/*
 * Holds a reminder lead time under a fixed key, parses it with TimeSpan.Parse and defaults to
 * seven days.
 */
using System;
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class RemindTimeVehicleCardReadingAlertConfiguration : ConfigurationValueBase<TimeSpan>
    {
        public RemindTimeVehicleCardReadingAlertConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("RemindTimeVehicleCardReadingAlertConfiguration");
        public override TimeSpan DefaultValue => new TimeSpan(7, 0, 0, 0);

        protected override TimeSpan ParseValue(string value)
        {
            // Text such as "14.00:00:00" parses to fourteen days and "05:00:00" to five hours;
            // anything unreadable throws FormatException.
            return TimeSpan.Parse(value);
        }
    }
}
