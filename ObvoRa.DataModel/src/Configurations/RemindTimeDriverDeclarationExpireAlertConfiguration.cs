/*
 * Reads a reminder lead time as a TimeSpan through the configuration base, with DefaultIfEmpty
 * enabled and a seven-day default.
 */
using System;
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class RemindTimeDriverDeclarationExpireAlertConfiguration : ConfigurationValueBase<TimeSpan>
    {
        public RemindTimeDriverDeclarationExpireAlertConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
            this.DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("RemindTimeDriverDeclarationExpireAlertConfiguration");

        /// <summary>
        /// Seven days and zero hours, minutes and seconds; written as text this is "7.00:00:00".
        /// </summary>
        public override TimeSpan DefaultValue => new TimeSpan(7,0,0,0);

        protected override TimeSpan ParseValue(string value)
        {
            // "10:30:00" parses as ten and a half hours, while malformed text such as "7 days"
            // throws FormatException.
            return TimeSpan.Parse(value);
        }
    }
}
