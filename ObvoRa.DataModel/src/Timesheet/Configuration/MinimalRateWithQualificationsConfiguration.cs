/*
 * Holds qualification-specific minimal rate entries together with the exchange rate type to use.
 * Both lookups consider only entries whose DriverQualifications equal the requested value and pick
 * the one with the latest DateFrom not after the date. ExistsValueForDate also returns false for
 * dates before the inherited CalculationStartDate. GetValueForDate ignores that start date and
 * returns the result of Clone on the match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Timesheet.Configuration
{
    /// <summary>
    /// Minimum rate configuration for countries that requires qualifications in configuration
    /// </summary>
    /// <typeparam name="TItem">Type of value that matches given qualifications</typeparam>
    /// <typeparam name="TQualification">Qualification type</typeparam>
    public class MinimalRateWithQualificationsConfiguration<TItem, TQualification> : MinimalCountryRateConfigurationBase
        where TItem : MinimalCountryRateConfigurationValue, IMinimalRateWithQualificationConfigurationValue<TQualification>
        where TQualification : Enum
    {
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
        /// A new list of every ExchangeRateTypes member is built on each read, so changes made to
        /// the returned list are not kept.
        /// </summary>
        public List<MinimalCountryRateConfigurationEntity.ExchangeRateTypes> AvailableExchangeRateTypes =>
            Enum.GetValues(typeof(MinimalCountryRateConfigurationEntity.ExchangeRateTypes)).Cast<MinimalCountryRateConfigurationEntity.ExchangeRateTypes>().ToList();
        
        private MinimalCountryRateConfigurationEntity.ExchangeRateTypes _exchangeRateType;

        public List<TItem> Values { get; set; }

        public bool ExistsValueForDate(DateTime date, TQualification driverQualifications)
        {
            if (CalculationStartDate.HasValue)
            {
                if (CalculationStartDate.Value > date)
                {
                    return false;
                }
            }
            
            // Equals on the enum is exact value equality, so an entry matches only the identical
            // qualification value. For example, with matching entries starting in 2020 and 2022, a
            // date in 2021 picks the 2020 entry.
            var matched = Values.OrderByDescending(x => x.DateFrom).FirstOrDefault(x => x.DriverQualifications.Equals(driverQualifications) && x.DateFrom <= date);

            return matched != null;
        }

        public TItem GetValueForDate(DateTime date, TQualification driverQualifications)
        {
            var matched = Values.OrderByDescending(x => x.DateFrom)
                .FirstOrDefault(x => x.DriverQualifications.Equals(driverQualifications) && x.DateFrom <= date);

            // Returns null when no entry matches; otherwise the match's Clone result is cast back
            // to TItem.
            return (TItem) matched?.Clone();
        }
    }
}
