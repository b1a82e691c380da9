/*
 * Reads a reminder lead time as a TimeSpan, defaulting to seven days, with the configuration text
 * parsed by TimeSpan.Parse.
 */
using System;
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class RemindTimeDriverLicenceValidToExpireAlertConfiguration : ConfigurationValueBase<TimeSpan>
    {
        public RemindTimeDriverLicenceValidToExpireAlertConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("RemindTimeDriverLicenceValidToExpireAlertConfiguration");

        /// <summary>
        /// Equals 7 × 24 = 168 hours; the same span as text is "7.00:00:00".
        /// </summary>
        public override TimeSpan DefaultValue => new TimeSpan(7, 0, 0, 0);

        protected override TimeSpan ParseValue(string value)
        {
            // Text without a colon counts as whole days, so "14" means fourteen days; unparseable
            // text throws FormatException.
            return TimeSpan.Parse(value);
        }
    }
}
