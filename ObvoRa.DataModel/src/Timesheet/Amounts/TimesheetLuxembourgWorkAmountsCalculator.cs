/*
 * Supplies Luxembourg's minimal rates to the foreign-country work calculation. It loads a
 * configuration keyed by date and the driver's Luxembourg qualification. Unlike the Austria
 * calculator, it adds no overtime, night or contract additions, and it does not use work years.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using ObvoRa.DataModel.Violation;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class TimesheetLuxembourgWorkAmountsCalculator :
    TimesheetForeignCountryWorkAmountsCalculatorBase<MinimalRateWithQualificationsConfiguration<MinimalLuxembourgRateConfigurationValue, DriverContractEntity.LuxembourgDriverQualificationsType>> {
        public TimesheetLuxembourgWorkAmountsCalculator(Country country, TimesheetPartModel timesheetPart,
            List<TimesheetAmounts> localAmounts, List<DriverActivity> activitiesInPeriod, IUnitOfWorkFactory unitOfWorkFactory,
            IDriverContractReaderModel contractReader, IModelCreator modelCreator, IViolationRetriever violationRetriever, ICountriesDictionary countriesDictionary)
            : base(country, timesheetPart, localAmounts, activitiesInPeriod, unitOfWorkFactory, contractReader, modelCreator, violationRetriever, countriesDictionary)
        {
        }

        public override CurrencyCode GetCurrency()
        {
            // Uses the latest configuration value starting on or before the last day of the
            // timesheet month. Returns null without a configuration or a qualifying value.
            return MinimalRateConfiguration == null ? null : MinimalRateConfiguration.Values
                .Where(x => x.DateFrom <= TimesheetPart.MonthFirstDay.ToMonthLastDay())
                .OrderByDescending(x => x.DateFrom).FirstOrDefault()?.RateCurrency;
        }

        protected override bool ExistsRateForDay(DateTime day)
        {
            // A missing configuration means no day has a rate.
            if (MinimalRateConfiguration == null) return false;
            return MinimalRateConfiguration.ExistsValueForDate(day, GetDriverQualificationsForDay(day));
        }

        protected override MinimalRateWithQualificationsConfiguration<MinimalLuxembourgRateConfigurationValue, DriverContractEntity.LuxembourgDriverQualificationsType> LoadRateConfiguration()
        {
            // Opens a connection only for this read and disposes it afterwards.
            using (var connection = UnitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var rateReader = new MinimalCountryRateConfigurationStorage(connection);
                return rateReader.LoadLuxembourgRatesConfiguration();
            }
        }

        protected override MinimalCountryRateConfigurationValue GetMinimalRateConfigurationValue(DateTime day, TimesheetForeignCountryAmounts amounts)
        {
            if (MinimalRateConfiguration == null) return null;
            // The value depends only on the day and the qualification covering it.
            return MinimalRateConfiguration.GetValueForDate(day, GetDriverQualificationsForDay(day));
        }

        /// <summary>
        /// Uses the first part whose inclusive period contains the day. Days outside every part are
        /// treated as UnqualifiedDriver, so their rate lookup uses that qualification.
        /// </summary>
        protected virtual DriverContractEntity.LuxembourgDriverQualificationsType GetDriverQualificationsForDay(DateTime day)
        {
            foreach (var contract in TimesheetPart.PartAmounts)
            {
                if (contract.PeriodStartDate <= day && contract.PeriodEndDate >= day)
                    return contract.Contract.DriverQualificationsLuxembourg;
            }
            return DriverContractEntity.LuxembourgDriverQualificationsType.UnqualifiedDriver;
        }
    }
}
