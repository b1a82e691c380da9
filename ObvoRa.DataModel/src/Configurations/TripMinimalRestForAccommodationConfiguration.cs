/*
 * A free-form time span setting for the minimal rest counted for accommodation. It defaults to 8
 * hours 45 minutes and is parsed with TimeSpan.Parse from strings like "08:45:00".
 */
using System;
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class TripMinimalRestForAccommodationConfiguration : ConfigurationValueBase<TimeSpan>
    {
        public TripMinimalRestForAccommodationConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
            // Turns on the DefaultIfEmpty flag inherited from ConfigurationValueBase.
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("TripMinimalRestForAccommodation");

        public override TimeSpan DefaultValue => new TimeSpan(8, 45, 0);

        protected override TimeSpan ParseValue(string value)
        {
            return TimeSpan.Parse(value);
        }
    }
}
