/*
 * Generic configuration whose rate values are keyed by effective date, driver qualification and
 * work years, plus an exchange-rate type choice. Lookups select the newest value already in force
 * for a qualification. GetValueForDate also narrows by work years and returns a clone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Dictionaries;

namespace ObvoRa.DataModel.Timesheet.Configuration
{
    public class MinimalRateWithQualificationsAndYearsConfiguration<TItem, Q, TWorkYears> : MinimalCountryRateConfigurationBase 
        where TItem : MinimalCountryRateConfigurationValue, IMinimalRateWithQualificationConfigurationValue<Q>, IMinimalRateWithDriverYearsConfigurationValue<TWorkYears>
        where Q : Enum 
        where TWorkYears : Enum
    {
        private MinimalCountryRateConfigurationEntity.ExchangeRateTypes _exchangeRateType;

        public MinimalCountryRateConfigurationEntity.ExchangeRateTypes ExchangeRateType
        {
            get { return _exchangeRateType; }
            set
            {
                _exchangeRateType = value;
                NotifyOfPropertyChange(() => ExchangeRateType);
            }
        }

        public List<MinimalCountryRateConfigurationEntity.ExchangeRateTypes> AvailableExchangeRateTypes
        {
            get { return Enum.GetValues(typeof (MinimalCountryRateConfigurationEntity.ExchangeRateTypes)).Cast<MinimalCountryRateConfigurationEntity.ExchangeRateTypes>().ToList(); }
        }

        public List<TItem> Values { get; set; }


        /// <summary>
        /// Values is not null-checked, unlike the base lookups, so it must be assigned first. Work
        /// years are ignored here, and a date before CalculationStartDate gives false.
        /// </summary>
        public bool ExistsValueForDate(DateTime date, Q driverQualifications)
        {
            if (CalculationStartDate.HasValue)
            {
                if (CalculationStartDate.Value > date)
                    return false;
            }

            return (Values.OrderByDescending(x => x.DateFrom).FirstOrDefault(x => x.DriverQualifications.Equals(driverQualifications) && x.DateFrom <= date) != null);
        }

        /// <summary>
        /// Does not test CalculationStartDate, so that cut-off applies only through
        /// ExistsValueForDate.
        /// </summary>
        public TItem GetValueForDate(DateTime date, Q driverQualifications, int driverYears)
        {
            TItem result;

            var all = Values.Where(x => x.DriverQualifications.Equals(driverQualifications) && x.DateFrom <= date).OrderByDescending(x => x.DateFrom).ThenByDescending(x => x.DriverYears)
                .ToList();

            // The first passing entry wins even from an older date: if a 2024 entry fails
            // CheckWorkYears and a 2023 entry passes, the 2023 entry is returned.
            var exact = all.Where(x => x.CheckWorkYears(driverYears)).ToList();
             
            if (exact.Any())
            {
                result = exact.FirstOrDefault();
            }
            else
            {
                // Fallback takes the newest entry set to its DefaultDriverYears; if none exists,
                // the result is null.
                result = all.FirstOrDefault(x => x.DriverYears.Equals(x.DefaultDriverYears));
            }
            if (result==null)
                return null;

            // Returning a clone keeps callers' edits off the stored entry.
            return (TItem) result.Clone();
        }
    }
}
