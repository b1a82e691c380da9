/*
 * A generic dated rate configuration whose entries also depend on a driver's years of service,
 * with a selectable exchange-rate type. ExistsValueForDate applies CalculationStartDate and then
 * looks for any entry starting on or before the date. GetValueForDate keeps the entries in force
 * by date and prefers one whose CheckWorkYears accepts the given years. Failing that, it takes an
 * entry whose DriverYears equals its DefaultDriverYears and returns a clone of the choice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Timesheet.Configuration
{
    public class MinimalCountryRateWithYearsConfiguration<TItem, TWorkYears> : MinimalCountryRateConfigurationBase where TItem : MinimalCountryRateConfigurationValue, IMinimalRateWithDriverYearsConfigurationValue<TWorkYears> where TWorkYears : Enum
    {
        private MinimalCountryRateConfigurationEntity.ExchangeRateTypes _exchangeRateType;

        public MinimalCountryRateConfigurationEntity.ExchangeRateTypes ExchangeRateType
        {
            get => _exchangeRateType;
            set
            {
                _exchangeRateType = value;
                NotifyOfPropertyChange(() => ExchangeRateType);
            }
        }
        /// <summary>
        /// Lists every exchange-rate type for a selector, rebuilt on each read.
        /// </summary>
        public List<MinimalCountryRateConfigurationEntity.ExchangeRateTypes> AvailableExchangeRateTypes => Enum.GetValues(typeof(MinimalCountryRateConfigurationEntity.ExchangeRateTypes)).Cast<MinimalCountryRateConfigurationEntity.ExchangeRateTypes>().ToList();
        public List<TItem> Values { get; set; }

        public bool ExistsValueForDate (DateTime date)
        {
            if (CalculationStartDate.HasValue)
			{
                if (CalculationStartDate.Value > date)
				{
                    return false;
                }
            }

            return Values.OrderByDescending(x => x.DateFrom).FirstOrDefault(x => x.DateFrom <= date) != null;
        }

        public TItem GetValueForDate(DateTime date, int driverYears)
        {
            // Sorts newest DateFrom first, then DriverYears descending. Older entries stay in the
            // list, so a years match can come from an earlier start date. Swedish example: A (day
            // 1, Above2) and B (day 10, Above6), date day 12, 3 years gives [B, A], and only A
            // matches, so A wins.
            var allowedValuesForDate = Values.Where(x => x.DateFrom <= date).OrderByDescending(x => x.DateFrom).ThenByDescending(x => x.DriverYears).ToList();
            var validOne = allowedValuesForDate.Where(x => x.CheckWorkYears(driverYears)).ToList();

            TItem result;

            if (validOne.Any())
            {
                result = validOne.FirstOrDefault();
            }
            else
			{
                // When no entry accepts the years, falls back to the newest entry marked with the
                // default band, such as None for Sweden.
                result = allowedValuesForDate.FirstOrDefault(x => x.DriverYears.Equals(x.DefaultDriverYears));
            }

            if (result == null)
            {
                // With no match this returns null for the class type TItem. CalculationStartDate
                // is not consulted here.
                return default(TItem);
            }

            return (TItem)result.Clone();
        }
    }
}
