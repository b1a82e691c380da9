/*
 * Computes Italy minimal-pay amounts by giving the shared foreign-country calculator Italy's rate
 * configuration, its currency and the driver's Italian qualification for each day. It overrides
 * only the rate lookups, so the base calculator's per-day and period steps are used as they are.
 * Unlike the France calculator, the configured value is returned unchanged, with no seniority
 * increase. The qualification comes from the contract on the timesheet part amounts that cover the
 * day, falling back to NotSet.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

using ObvoRa.DataModel.Violation;
using ObvoRa.Localization;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataAccess;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class TimesheetItalyWorkAmountsCalculator : TimesheetForeignCountryWorkAmountsCalculatorBase<MinimalRateWithQualificationsConfiguration<MinimalItalyRateConfigurationValue, DriverContractEntity.ItalyDriverQualificationsType>>
    {
        public TimesheetItalyWorkAmountsCalculator(Country country, TimesheetPartModel timesheetPart, List<TimesheetAmounts> localAmounts, List<DriverActivity> activitiesInPeriod, IUnitOfWorkFactory unitOfWorkFactory, IDriverContractReaderModel contractReader, IModelCreator modelCreator, IViolationRetriever violationRetriever, ICountriesDictionary countriesDictionary) : base(country, timesheetPart, localAmounts, activitiesInPeriod, unitOfWorkFactory, contractReader, modelCreator, violationRetriever, countriesDictionary)
        {
        }

        /// <summary>
        /// Currency of the newest configured value starting on or before the last day of the
        /// timesheet month; null when there is no configuration or no value starts early enough.
        /// </summary>
        public override CurrencyCode GetCurrency()
        {
            return
                MinimalRateConfiguration?.Values.Where(x => x.DateFrom <= TimesheetPart.MonthFirstDay.ToMonthLastDay())
                    .OrderByDescending(x => x.DateFrom).FirstOrDefault()?.RateCurrency;
        }

        /// <summary>
        /// False when no configuration was loaded; otherwise asks the configuration about the date
        /// and that day's qualification.
        /// </summary>
        protected override bool ExistsRateForDay(DateTime day)
        {
            if (MinimalRateConfiguration == null) return false;
            return MinimalRateConfiguration.ExistsValueForDate(day, GetDriverQualificationsForDay(day));
        }

        /// <summary>
        /// Loads the Italy rates over a connection from the factory, which is disposed once loading
        /// returns.
        /// </summary>
        protected override MinimalRateWithQualificationsConfiguration<MinimalItalyRateConfigurationValue, DriverContractEntity.ItalyDriverQualificationsType> LoadRateConfiguration()
        {
            using (IUnitOfWork connection = UnitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                MinimalCountryRateConfigurationStorage configStorage = new MinimalCountryRateConfigurationStorage(connection);
                return configStorage.LoadItalyRatesConfiguration();
            }
        }

        /// <summary>
        /// Null when the configuration is missing or has no value for the date and qualification;
        /// the value found is returned without adjustment.
        /// </summary>
        protected override MinimalCountryRateConfigurationValue GetMinimalRateConfigurationValue(DateTime day, TimesheetForeignCountryAmounts amounts)
        {
            if (MinimalRateConfiguration == null) return null;
            MinimalItalyRateConfigurationValue value = MinimalRateConfiguration.GetValueForDate(day, GetDriverQualificationsForDay(day));
            return value;
        }

        /// <summary>
        /// The first part amounts whose period includes the day, both ends included, supply the
        /// qualification. A day outside every period gives NotSet, which the lookups above then use
        /// like any other value.
        /// </summary>
        protected virtual DriverContractEntity.ItalyDriverQualificationsType GetDriverQualificationsForDay(DateTime day)
        {
            foreach (TimesheetAmounts aLocalAmount in TimesheetPart.PartAmounts)
            {
                if (aLocalAmount.PeriodStartDate <= day && aLocalAmount.PeriodEndDate >= day)
                {
                    return aLocalAmount.Contract.DriverQualificationsItaly;
                }
            }

            return DriverContractEntity.ItalyDriverQualificationsType.NotSet;
        }
    }
}
