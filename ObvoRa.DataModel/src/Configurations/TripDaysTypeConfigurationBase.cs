/*
 * Supplies a shared list of integer day-type codes, each behind a localized label, for settings
 * that pick a day for trip handling. Codes 1 to 30 are numbered days of the month, 31 is paired
 * with the last-day-of-month label and 32 with the trip-end-date label. Subclasses add further
 * codes in their own constructors and set their own storage key. The value is stored as the
 * numeric code and read back with int.Parse.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Configurations
{
    public abstract class TripDaysTypeConfigurationBase : DictionaryConfigurationValueBase<int>
    {
        /// <summary>
        /// Protected and mutable so that derived constructors, which run after this one, can add or
        /// replace entries; readonly only fixes the reference.
        /// </summary>
        protected readonly Dictionary<string, int> _availableValues;

        protected TripDaysTypeConfigurationBase(IUnitOfWorkFactory unitOfWorkFactory)
            : base(new ConfigurationStorageProvider(unitOfWorkFactory))
        {
            // Labels are built from resources at construction, so "5 " joined to the day-of-month
            // label maps to 5. Duplicate label text would make this initializer throw
            // ArgumentException.
            _availableValues = new Dictionary<string, int>
            {
                { "1 " + Resources.TripDaysTypeConfiguratioDayOfMonth, 1 },
                { "2 " + Resources.TripDaysTypeConfiguratioDayOfMonth, 2 },
                { "3 " + Resources.TripDaysTypeConfiguratioDayOfMonth, 3 },
                { "4 " + Resources.TripDaysTypeConfiguratioDayOfMonth, 4 },
                { "5 " + Resources.TripDaysTypeConfiguratioDayOfMonth, 5 },
                { "6 " + Resources.TripDaysTypeConfiguratioDayOfMonth, 6 },
                { "7 " + Resources.TripDaysTypeConfiguratioDayOfMonth, 7 },
                { "8 " + Resources.TripDaysTypeConfiguratioDayOfMonth, 8 },
                { "9 " + Resources.TripDaysTypeConfiguratioDayOfMonth, 9 },
                { "10 " + Resources.TripDaysTypeConfiguratioDayOfMonth, 10 },
                { "11 " + Resources.TripDaysTypeConfiguratioDayOfMonth, 11 },
                { "12 " + Resources.TripDaysTypeConfiguratioDayOfMonth, 12 },
                { "13 " + Resources.TripDaysTypeConfiguratioDayOfMonth, 13 },
                { "14 " + Resources.TripDaysTypeConfiguratioDayOfMonth, 14 },
                { "15 " + Resources.TripDaysTypeConfiguratioDayOfMonth, 15 },
                { "16 " + Resources.TripDaysTypeConfiguratioDayOfMonth, 16 },
                { "17 " + Resources.TripDaysTypeConfiguratioDayOfMonth, 17 },
                { "18 " + Resources.TripDaysTypeConfiguratioDayOfMonth, 18 },
                { "19 " + Resources.TripDaysTypeConfiguratioDayOfMonth, 19 },
                { "20 " + Resources.TripDaysTypeConfiguratioDayOfMonth, 20 },
                { "21 " + Resources.TripDaysTypeConfiguratioDayOfMonth, 21 },
                { "22 " + Resources.TripDaysTypeConfiguratioDayOfMonth, 22 },
                { "23 " + Resources.TripDaysTypeConfiguratioDayOfMonth, 23 },
                { "24 " + Resources.TripDaysTypeConfiguratioDayOfMonth, 24 },
                { "25 " + Resources.TripDaysTypeConfiguratioDayOfMonth, 25 },
                { "26 " + Resources.TripDaysTypeConfiguratioDayOfMonth, 26 },
                { "27 " + Resources.TripDaysTypeConfiguratioDayOfMonth, 27 },
                { "28 " + Resources.TripDaysTypeConfiguratioDayOfMonth, 28 },
                { "29 " + Resources.TripDaysTypeConfiguratioDayOfMonth, 29 },
                { "30 " + Resources.TripDaysTypeConfiguratioDayOfMonth, 30 },
                { Resources.TripDaysTypeConfiguratioLastDayOfMonth, 31 },
                { Resources.TripDaysTypeConfiguratioTripEndDate, 32 }
            };
        }

        public override IDictionary<string, int> AvailableValues => _availableValues;
        /// <summary>
        /// 32 is the trip-end-date entry; subclasses may override it, as the currency-table variant
        /// does with 33.
        /// </summary>
        public override int DefaultValue => 32;

        protected override int ParseValue(string value)
        {
            // The stored text is the code, not the label: "31" gives 31, while a label string
            // throws FormatException.
            return int.Parse(value);
        }
    }
}
