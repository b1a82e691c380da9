/*
 * A date setting with no fixed set of choices. It defaults to a fixed calendar date and is read
 * back with DateTime.Parse, which uses the current culture's date format.
 */
using System;
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class TripPartEuropeModeStartFromConfiguration : ConfigurationValueBase<DateTime>
    {
        public TripPartEuropeModeStartFromConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("TripPartEuropeModeStartFromConfiguration");

        public override DateTime DefaultValue => new DateTime(2023, 8, 19);

        protected override DateTime ParseValue(string value)
        {
            return DateTime.Parse(value);
        }
    }
}
