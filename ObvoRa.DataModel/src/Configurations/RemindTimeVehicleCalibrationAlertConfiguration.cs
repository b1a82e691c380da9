/*
 * Holds a reminder lead time under a fixed key, parses it with TimeSpan.Parse and defaults to
 * seven days.
 */
using System;
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Configurations
{
    public class RemindTimeVehicleCalibrationAlertConfiguration : ConfigurationValueBase<TimeSpan>
    {
        public RemindTimeVehicleCalibrationAlertConfiguration(IUnitOfWorkFactory unitOfWorkFactory)
            : base(unitOfWorkFactory)
        {
            DefaultIfEmpty = true;
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("RemindTimeVehicleCalibrationAlertConfiguration");
        /// <summary>
        /// Seven days equals the one-week entry in RemindAlertTimeDefaultDictionary, so the default
        /// matches a listed choice.
        /// </summary>
        public override TimeSpan DefaultValue => new TimeSpan(7, 0, 0, 0);

        protected override TimeSpan ParseValue(string value)
        {
            return TimeSpan.Parse(value);
        }
    }
}
