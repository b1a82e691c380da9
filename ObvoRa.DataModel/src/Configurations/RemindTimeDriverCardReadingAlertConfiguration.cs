/*
 * Holds a reminder lead time under a fixed key, parses it with TimeSpan.Parse and defaults to
 * seven days.
 */
using System;
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class RemindTimeDriverCardReadingAlertConfiguration : ConfigurationValueBase<TimeSpan>
    {
        public RemindTimeDriverCardReadingAlertConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        /// <summary>
        /// The stored key omits the "Configuration" suffix that the class name carries; changing it
        /// would look up a different stored record.
        /// </summary>
        public override ConfigurationName ConfigurationName => new ConfigurationName("RemindTimeDriverCardReadingAlert");
        public override TimeSpan DefaultValue => new TimeSpan(7, 0, 0, 0);

        protected override TimeSpan ParseValue(string value)
        {
            return TimeSpan.Parse(value);
        }
    }
}
