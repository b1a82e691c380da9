/*
 * Reads a choice among three timesheet period sources through DictionaryConfigurationValueBase,
 * whose constructor receives a ConfigurationStorageProvider wrapping the unit of work factory
 * rather than the factory itself. AvailableValues pairs display strings with enum members, and
 * ParseValue reads enum names, falling back to MixMode.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Configurations
{
    public class TimesheetMinimalPeriodsConfiguration : DictionaryConfigurationValueBase<TimesheetMinimalPeriodsSource>
    {
        /// <summary>
        /// Built once per instance; the keys are resource strings, so two equal resource texts
        /// would make this initializer throw on a duplicate key.
        /// </summary>
        private readonly Dictionary<string, TimesheetMinimalPeriodsSource> _availableValues = new Dictionary<string, TimesheetMinimalPeriodsSource>
            {
                {Resources.TimesheetMinimalPeriodsSourceMixMode, TimesheetMinimalPeriodsSource.MixMode},
                {Resources.TimesheetMinimalPeriodsSourceTrip, TimesheetMinimalPeriodsSource.Trip},
                {Resources.TimesheetMinimalPeriodsSourceGps, TimesheetMinimalPeriodsSource.Gps}
            };

        public TimesheetMinimalPeriodsConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(new ConfigurationStorageProvider(unitOfWorkFactory))
        {
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("TimesheetMinimalPeriodsConfiguration");

        public override TimesheetMinimalPeriodsSource DefaultValue => TimesheetMinimalPeriodsSource.MixMode;

        public override IDictionary<string, TimesheetMinimalPeriodsSource> AvailableValues => _availableValues;

        protected override TimesheetMinimalPeriodsSource ParseValue(string value)
        {
            TimesheetMinimalPeriodsSource source;
            // The match is case-sensitive: "Trip" succeeds, while "trip" or null returns MixMode.
            if (!System.Enum.TryParse(value, out source))
            {
                return DefaultValue;
            }
            return source;
        }
    }
}
