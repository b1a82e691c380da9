/*
 * Reads a reminder lead time as a TimeSpan that defaults to seven days; its configuration name
 * leaves out the Configuration suffix that the class name carries.
 */
using System;
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class RemindTimeCheckupDateAlertConfiguration : ConfigurationValueBase<TimeSpan>
    {
        public RemindTimeCheckupDateAlertConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
            this.DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("RemindTimeCheckupDateAlert");

        public override TimeSpan DefaultValue => new TimeSpan(7, 0, 0, 0);

        protected override TimeSpan ParseValue(string value)
        {
            // "7.00:00:00" gives seven days; a bare "7" also parses as seven days, not seven
            // hours.
            return TimeSpan.Parse(value);
        }
    }
}
