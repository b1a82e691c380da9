/*
 * Provides Sweden-specific minimal-rate data to the shared foreign-country amounts calculator
 * base. The base holds MinimalRateConfiguration, loaded through LoadRateConfiguration from the
 * Sweden rates storage. The overrides read from that configuration the currency for the part's
 * month, whether a rate exists for a day, and the rate value for a day given the driver's work
 * years. Each override returns null or false when no configuration was loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Violation;
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class TimesheetSwedenWorkAmountsCalculator : TimesheetForeignCountryWorkAmountsCalculatorBase<MinimalCountryRateWithYearsConfiguration<MinimalSwedenRateConfigurationValue, SwedenDriverWorkYearsPeriods>>
    {
        public TimesheetSwedenWorkAmountsCalculator(Country country, TimesheetPartModel timesheetPart, List<TimesheetAmounts> localAmounts, 
            List<DriverActivity> activitiesInPeriod, IUnitOfWorkFactory unitOfWorkFactory, IDriverContractReaderModel contractReader, IModelCreator modelCreator, 
            IViolationRetriever violationRetriever, ICountriesDictionary countriesDictionary)
            : base(country, timesheetPart, localAmounts, activitiesInPeriod, unitOfWorkFactory, contractReader, modelCreator, violationRetriever, countriesDictionary)
        {
        }
        
        /// <summary>
        /// Takes the entry with the latest DateFrom on or before the last day of the part's month.
        /// For example, with entries starting in January and July, a May part gets the January
        /// entry's currency. Returns null when no entry qualifies.
        /// </summary>
        public override CurrencyCode GetCurrency()
        {
            if (MinimalRateConfiguration == null)
            {
                return null;
            }

            var currency = MinimalRateConfiguration.Values
                .Where(x => x.DateFrom <= TimesheetPart.MonthFirstDay.ToMonthLastDay())
                .OrderByDescending(x => x.DateFrom)
                .FirstOrDefault();

            return currency?.RateCurrency;
        }

        protected override bool ExistsRateForDay(DateTime day)
        {
            if (MinimalRateConfiguration == null)
            {
                return false;
            }
            
            return MinimalRateConfiguration.ExistsValueForDate(day);
        }

        protected override MinimalCountryRateWithYearsConfiguration<MinimalSwedenRateConfigurationValue, SwedenDriverWorkYearsPeriods> LoadRateConfiguration()
        {
            // The connection is opened for the current thread and released once the configuration
            // has been read.
            using (var unitOfWork = UnitOfWorkFactory.GetConnectionForCurrentThread())
            {
                var storage = new MinimalCountryRateConfigurationStorage(unitOfWork);
                return storage.LoadSwedenRatesConfiguration();
            }
        }

        /// <summary>
        /// The value depends on both the day and amounts.DriverWorkYears, so drivers with different
        /// work years can get different rates for the same day.
        /// </summary>
        protected override MinimalCountryRateConfigurationValue GetMinimalRateConfigurationValue(DateTime day, TimesheetForeignCountryAmounts amounts)
        {
            if (MinimalRateConfiguration == null)
            {
                return null;
            }
            
            var sswedenMinimalRateConfigurationValue = MinimalRateConfiguration.GetValueForDate(day, amounts.DriverWorkYears);
            if (sswedenMinimalRateConfigurationValue == null)
            {
                return null;
            }

            return sswedenMinimalRateConfigurationValue;
        }
    }
}
