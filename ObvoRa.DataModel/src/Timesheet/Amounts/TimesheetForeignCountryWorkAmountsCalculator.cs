/*
 * Supplies a foreign-country amounts calculator whose daily minimal rates come from a per-country
 * configuration. LoadRateConfiguration fetches that configuration for Country from the model
 * passed to the constructor. The other overrides read MinimalRateConfiguration and return null or
 * false when it is null, meaning the country has no configuration.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Configuration;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Violation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class TimesheetForeignCountryWorkAmountsCalculator : TimesheetForeignCountryWorkAmountsCalculatorBase<MinimalCountryRateConfiguration>
    {
        /// <summary>
        /// Configuration source handed in by the caller; the factory in this document passes one
        /// shared instance to every calculator of this type.
        /// </summary>
        private readonly MinimalCountryRateConfigurationModel _minimalRateConfigurationModel;

        public TimesheetForeignCountryWorkAmountsCalculator(Country country, TimesheetPartModel timesheetPart, List<TimesheetAmounts> localAmounts, List<DriverActivity> activitiesInPeriod, MinimalCountryRateConfigurationModel minimalRateConfigurationModel, IUnitOfWorkFactory unitOfWorkFactory, IDriverContractReaderModel contractReader, IModelCreator modelCreator, IViolationRetriever violationRetriever, ICountriesDictionary countriesDictionary)
                : base(country, timesheetPart, localAmounts, activitiesInPeriod, unitOfWorkFactory, contractReader, modelCreator, violationRetriever, countriesDictionary)
        {
            _minimalRateConfigurationModel = minimalRateConfigurationModel;
        }

        public override CurrencyCode GetCurrency()
        {
            if (MinimalRateConfiguration == null) return null;
            // Uses the entry with the latest DateFrom on or before the month's last day. For
            // example, with entries starting 1 Jan and 1 Mar, a March timesheet gets the March
            // currency and a February timesheet the January one. If no entry starts by month end,
            // FirstOrDefault gives null and so does the result.
            return MinimalRateConfiguration.Values.Where(x => x.DateFrom <= TimesheetPart.MonthFirstDay.ToMonthLastDay()).OrderByDescending(x => x.DateFrom).FirstOrDefault()?.RateCurrency;
        }

        protected override bool ExistsRateForDay(DateTime day)
        {
            if (MinimalRateConfiguration == null) return false;
            return MinimalRateConfiguration.ExistsValueForDate(day);
        }

        protected override MinimalCountryRateConfiguration LoadRateConfiguration()
        {
            // Lookup is by Country only, against whatever state the shared model holds.
            return _minimalRateConfigurationModel.GetMinimalRateConfiguration(Country);
        }

        protected override MinimalCountryRateConfigurationValue GetMinimalRateConfigurationValue(DateTime day, TimesheetForeignCountryAmounts amounts)
        {
            if (MinimalRateConfiguration == null) return null;
            // The amounts argument plays no part here; the value depends only on the day.
            return MinimalRateConfiguration.GetValueForDate(day);
        }
    }
}
