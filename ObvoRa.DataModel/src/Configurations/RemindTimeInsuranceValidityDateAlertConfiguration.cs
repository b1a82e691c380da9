/*
 * Reads a reminder lead time as a TimeSpan with a seven-day default; its configuration name drops
 * the Configuration suffix that the class name has.
 */
using System;
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class
        RemindTimeInsuranceValidityDateAlertConfiguration : ConfigurationValueBase<TimeSpan>
    {
        public RemindTimeInsuranceValidityDateAlertConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }


        public override ConfigurationName ConfigurationName => new ConfigurationName("RemindTimeInsuranceValidityDateAlert");

        /// <summary>
        /// 7 days = 168 hours, which is "7.00:00:00" in TimeSpan text form.
        /// </summary>
        public override TimeSpan DefaultValue => new TimeSpan(7, 0, 0, 0);

        protected override TimeSpan ParseValue(string value)
        {
            // "3" parses as three days and "03:00:00" as three hours; malformed text throws
            // FormatException.
            return TimeSpan.Parse(value);
        }
    }
}
