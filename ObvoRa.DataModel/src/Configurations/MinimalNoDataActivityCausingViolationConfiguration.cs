/*
 * Time-span setting with a default of five minutes; stored text is parsed with TimeSpan.Parse.
 */
using ObvoRa.DataAccess;
using System;

namespace ObvoRa.DataModel.Configurations
{
    public class MinimalNoDataActivityCausingViolationConfiguration : ConfigurationValueBase<TimeSpan>
    {
        public MinimalNoDataActivityCausingViolationConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName
        {
            get { return new ConfigurationName("MinimalNoDataActivityCausingViolationConfiguration"); }
        }

        public override TimeSpan DefaultValue {
            get { return new TimeSpan(0, 5, 0); }
        }

        protected override TimeSpan ParseValue(string value)
        {
            // "00:05:00" and "0:05" both give five minutes, but "5" means five days. Malformed
            // text throws FormatException.
            return TimeSpan.Parse(value);
        }
    }
}
