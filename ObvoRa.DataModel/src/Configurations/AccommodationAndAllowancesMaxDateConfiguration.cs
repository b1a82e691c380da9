/*
 * Holds a date setting in the main configuration table. The stored text is parsed with
 * DateTime.Parse, and the result is cached by the base class.
 */
namespace ObvoRa.DataModel.Configurations
{
    using System;
    using ObvoRa.DataAccess;

    public class AccommodationAndAllowancesMaxDateConfiguration : ConfigurationValueBase<DateTime>
    {
        public AccommodationAndAllowancesMaxDateConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
        }

        public override ConfigurationName ConfigurationName
        {
            get
            {
                return new ConfigurationName("AccommodationAndAllowancesMaxDateConfiguration");
            }
        }

        public override DateTime DefaultValue
        {
            get
            {
                return new DateTime(2022, 2, 2);
            }
        }

        /// <summary>
        /// DateTime.Parse follows the current culture. If it throws, ValueWithCacheBase.GetValue
        /// logs the text and caches DefaultValue.
        /// </summary>
        protected override DateTime ParseValue(string value)
        {
            return DateTime.Parse(value);
        }
    }
}
