/*
 * A time span tolerance setting for ferry or train during weekly rest. It defaults to 30 minutes,
 * taken from the public constant, which callers can also read as a plain minute count.
 */
using System;
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class WeeklyRestFerryTrainToleranceConfiguration : ConfigurationValueBase<TimeSpan>
    {
        public const int WeeklyRestFerryTrainToleranceDefault = 30;

        public WeeklyRestFerryTrainToleranceConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(unitOfWorkFactory)
        {
            // Enables the base class's DefaultIfEmpty flag for this setting.
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("WeeklyRestFerryTrainToleranceConfiguration");

        public override TimeSpan DefaultValue => new TimeSpan(0, WeeklyRestFerryTrainToleranceDefault, 0);

        protected override TimeSpan ParseValue(string value)
        {
            return TimeSpan.Parse(value);
        }
    }
}
