/*
 * Reads an hour shift as a TimeSpan; the default is built from the public constant below, and the
 * text is parsed with TimeSpan.Parse.
 */
using System;
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class StartPlaceHoursShiftConfiguration : ConfigurationValueBase<TimeSpan>
    {
        /// <summary>
        /// DefaultValue reads this as hours: 2 becomes new TimeSpan(2, 0, 0), which is "02:00:00".
        /// </summary>
        public const int StartPlaceHoursShiftDefault = 2;
        public StartPlaceHoursShiftConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
            this.DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("StartPlaceHoursShiftConfiguration");

        public override TimeSpan DefaultValue => new TimeSpan(StartPlaceHoursShiftDefault, 0, 0);

        protected override TimeSpan ParseValue(string value)
        {
            // A bare "2" parses as two days, not two hours, so the text for a two-hour shift is
            // "02:00:00".
            return TimeSpan.Parse(value);
        }
    }
}
