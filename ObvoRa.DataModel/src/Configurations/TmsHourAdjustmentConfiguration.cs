/*
 * Time-span setting with a default of 23 hours 59 minutes; stored text is read with
 * TimeSpan.Parse.
 */
using ObvoRa.DataAccess;
using System;

namespace ObvoRa.DataModel.Configurations
{
    public class TmsHourAdjustmentConfiguration : ConfigurationValueBase<TimeSpan>
    {
        public TmsHourAdjustmentConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("TmsHourAdjustmentConfiguration"); }
        }

        public override TimeSpan DefaultValue {
            get { return new TimeSpan(23, 59, 0); }
        }

        protected override TimeSpan ParseValue(string value)
        {
            // "23:59" gives 23 h 59 min. An hour above 23, such as "24:00", throws
            // OverflowException, and a bare "23" means 23 days.
            return TimeSpan.Parse(value);
        }
    }
}
