/*
 * Works out the Finland-specific amounts for work done abroad, through the hooks of the shared
 * foreign-country base calculator. The rate configuration is loaded from storage. For each day, a
 * value is picked by date, by the Finland qualification from the contract covering that day, and
 * by the driver's work years taken from the amounts. Unlike other variants that add increments,
 * the chosen value is returned without any change to its rate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Violation;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Containers.Dictionaries;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class TimesheetFinlandWorkAmountsCalculator : TimesheetForeignCountryWorkAmountsCalculatorBase<MinimalRateWithQualificationsAndYearsConfiguration<MinimalFinlandRateConfigurationValue, DriverContractEntity.FinlandDriverQualificationsType, DriverWorkYearsPeriods>>
    {   
        public TimesheetFinlandWorkAmountsCalculator(Country country, TimesheetPartModel timesheetPart, List<TimesheetAmounts> localAmounts, List<DriverActivity> activitiesInPeriod, IUnitOfWorkFactory unitOfWorkFactory, IDriverContractReaderModel contractReader, IModelCreator modelCreator, IViolationRetriever violationRetriever, ICountriesDictionary countriesDictionary)
            : base(country, timesheetPart, localAmounts, activitiesInPeriod, unitOfWorkFactory, contractReader, modelCreator, violationRetriever, countriesDictionary)
        {
        }

        /// <summary>
        /// Uses the currency of the latest configuration value starting on or before the last day
        /// of the timesheet month. Returns null when there is no configuration or no value has
        /// started by then.
        /// </summary>
        public override CurrencyCode GetCurrency()
        {
            if (MinimalRateConfiguration == null)
                return null;

            return MinimalRateConfiguration.Values
                .Where(x => x.DateFrom <= TimesheetPart.MonthFirstDay.ToMonthLastDay())
                .OrderByDescending(x => x.DateFrom)
                .FirstOrDefault()?.RateCurrency;
        }

        /// <summary>
        /// Existence is checked by date and qualification only, while the value lookup also takes
        /// work years into account.
        /// </summary>
        protected override bool ExistsRateForDay(DateTime day)
        {
            if (MinimalRateConfiguration == null)
                return false;

            return MinimalRateConfiguration.ExistsValueForDate(day, GetDriverQualificationsForDay(day));
        }

        /// <summary>
        /// The unit of work is opened for the current thread and disposed as soon as the
        /// configuration is loaded.
        /// </summary>
        protected override MinimalRateWithQualificationsAndYearsConfiguration<MinimalFinlandRateConfigurationValue, DriverContractEntity.FinlandDriverQualificationsType, DriverWorkYearsPeriods> LoadRateConfiguration()
        {
            using (IUnitOfWork unitOfWork = UnitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                MinimalCountryRateConfigurationStorage storage = new MinimalCountryRateConfigurationStorage(unitOfWork);
                return storage.LoadFinlandRatesConfiguration();
            }
        }

        protected override MinimalCountryRateConfigurationValue GetMinimalRateConfigurationValue(DateTime day, TimesheetForeignCountryAmounts amounts)
        {
            if (MinimalRateConfiguration == null)
                return null;

            // Work years come from the amounts, so the same day can resolve to different values
            // for drivers with different service lengths.
            MinimalFinlandRateConfigurationValue valueForDay = MinimalRateConfiguration.GetValueForDate(day, GetDriverQualificationsForDay(day), amounts.DriverWorkYears);
            return valueForDay;
        }

        /// <summary>
        /// The first part amounts whose inclusive period contains the day supply the qualification.
        /// NotSet is returned when no period covers the day.
        /// </summary>
        protected virtual DriverContractEntity.FinlandDriverQualificationsType GetDriverQualificationsForDay(DateTime day)
        {
            foreach (TimesheetAmounts amounts in TimesheetPart.PartAmounts)
            {
                if (amounts.PeriodStartDate <= day && amounts.PeriodEndDate >= day)
                {
                    return amounts.Contract.DriverQualificationsFinland;
                }
            }

            return DriverContractEntity.FinlandDriverQualificationsType.NotSet;

        }
    }
}
