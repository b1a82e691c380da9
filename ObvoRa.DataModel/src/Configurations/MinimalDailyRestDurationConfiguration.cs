/*
 * The setting for minimal daily rest, limited to 7 or 9 hours with localized labels; 7 hours is
 * the default.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Configurations
{
    public class MinimalDailyRestDurationConfiguration : DictionaryConfigurationValueBase<TimeSpan>
    {
        public static TimeSpan Duration7Godz = new TimeSpan(7, 0, 0);
        public static TimeSpan Duration9Godz = new TimeSpan(9, 0, 0);

        /// <summary>
        /// Values are stored as TimeSpan strings such as "09:00:00". A stored value that parses but
        /// is neither 7 nor 9 hours, for example "08:00:00", reads back as the 7-hour default.
        /// </summary>
        readonly Dictionary<string, TimeSpan> _availableValues = new Dictionary<string, TimeSpan>
        {
             { Resources.MinimalDailyRestDurationConfiguration7, new TimeSpan(7, 0, 0) },
             { Resources.MinimalDailyRestDurationConfiguration9, new TimeSpan(9, 0, 0) }
        };

        public MinimalDailyRestDurationConfiguration(IUnitOfWorkFactory unitOfWorkFactory) : base(new ConfigurationStorageProvider(unitOfWorkFactory))
        {
        }

        public override ConfigurationName ConfigurationName => new ConfigurationName("MinimalDailyRestDurationConfiguration");

        public override TimeSpan DefaultValue => Duration7Godz;

        public override IDictionary<string, TimeSpan> AvailableValues => _availableValues;

        protected override TimeSpan ParseValue(string value)
        {
            return TimeSpan.Parse(value);
        }
    }
}
