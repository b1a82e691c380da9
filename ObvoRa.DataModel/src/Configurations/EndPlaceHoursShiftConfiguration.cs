/*
 * A time-span setting whose default is 15 minutes; stored text is converted with TimeSpan.Parse.
 */
using ObvoRa.DataAccess;
using System;

namespace ObvoRa.DataModel.Configurations
{
    public class EndPlaceHoursShiftConfiguration : ConfigurationValueBase<TimeSpan>
    {
        public EndPlaceHoursShiftConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }
        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("EndPlaceHoursShiftConfiguration"); }
        }

        public override TimeSpan DefaultValue {
            get { return new TimeSpan(0, 15, 0); }
        }

        protected override TimeSpan ParseValue(string value)
        {
            // "00:15:00" or "0:15" gives 15 minutes, but a bare "15" parses as 15 days. Text that
            // is not a valid span throws FormatException.
            return TimeSpan.Parse(value);
        }
    }
}
