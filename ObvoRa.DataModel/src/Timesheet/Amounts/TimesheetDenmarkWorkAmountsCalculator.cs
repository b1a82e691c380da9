/*
 * Works out Denmark minimum-rate data for one timesheet part by overriding the hooks of the
 * foreign-country base calculator. It loads the Denmark rate configuration from storage. Rate
 * lookups for a day are keyed by that day and by the Danish qualification of the contract whose
 * part-amount period covers the day. Every override first checks the base class's
 * MinimalRateConfiguration and returns null or false while it is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using DenmarkDriverQualificationsType = ObvoRa.DataAccess.Entities.DriverContractEntity.DenmarkDriverQualificationsType;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Violation;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    /// <summary>
    /// Denmark minimum rates depend on the driver's Danish qualification taken from the contract in
    /// force on each day.
    /// </summary>
    public class TimesheetDenmarkWorkAmountsCalculator : TimesheetForeignCountryWorkAmountsCalculatorBase<MinimalRateWithQualificationsConfiguration<MinimalDenmarkRateConfigurationValue, DenmarkDriverQualificationsType>>
    {
        /// <summary>
        /// All dependencies go straight to the base class, and this class keeps no state of its
        /// own.
        /// </summary>
        public TimesheetDenmarkWorkAmountsCalculator(Country country, TimesheetPartModel timesheetPart, List<TimesheetAmounts> localAmounts, List<Containers.DriverActivity.DriverActivity> activitiesInPeriod, IUnitOfWorkFactory unitOfWorkFactory, IDriverContractReaderModel contractReader, IModelCreator modelCreator, IViolationRetriever violationRetriever, ICountriesDictionary countriesDictionary) : base(country, timesheetPart, localAmounts, activitiesInPeriod, unitOfWorkFactory, contractReader, modelCreator, violationRetriever, countriesDictionary)
        {
        }

        public override CurrencyCode GetCurrency()
        {
            // Without a loaded configuration there is no currency to report.
            if (MinimalRateConfiguration == null)
            {
                return null;
            }
            // Uses the currency of the latest rate entry starting on or before the month's last
            // day; it is null if none has started yet.
            return (from x in MinimalRateConfiguration.Values where x.DateFrom <= TimesheetPart.MonthFirstDay.ToMonthLastDay() orderby x.DateFrom descending select x.RateCurrency).FirstOrDefault();
        }

        protected override bool ExistsRateForDay(DateTime day)
        {
            if (MinimalRateConfiguration == null)
            {
                return false;
            }
            // The qualification is resolved separately for each day. In a month split between two
            // contracts with different qualifications, days under each contract are checked
            // against different rate entries.
            return MinimalRateConfiguration.ExistsValueForDate(day, GetDriverQualificationsForDay(day));
        }

        protected override MinimalRateWithQualificationsConfiguration<MinimalDenmarkRateConfigurationValue, DenmarkDriverQualificationsType> LoadRateConfiguration()
        {
            // The connection is opened only for this load and is disposed when the using block
            // ends.
            using (IUnitOfWork unitOfWork = UnitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                return new MinimalCountryRateConfigurationStorage(unitOfWork).LoadDenmarkRatesConfiguration();
            }
        }

        protected override MinimalCountryRateConfigurationValue GetMinimalRateConfigurationValue(DateTime day, TimesheetForeignCountryAmounts amounts)
        {
            if (MinimalRateConfiguration == null)
            {
                return null;
            }
            // A null result means no rate exists for that date and qualification.
            MinimalDenmarkRateConfigurationValue valueForDate = MinimalRateConfiguration.GetValueForDate(day, GetDriverQualificationsForDay(day));
            if (valueForDate == null)
            {
                return null;
            }
            // The Denmark-specific value is returned as the general configuration value type that
            // the base calculator works with.
            return valueForDate;
        }

        /// <summary>
        /// The first part-amount period that covers the day decides the qualification; a day
        /// outside every period gives Undefined.
        /// </summary>
        protected virtual DenmarkDriverQualificationsType GetDriverQualificationsForDay(DateTime day)
        {
            foreach (TimesheetAmounts timesheetPartAmount in TimesheetPart.PartAmounts)
            {
                // Both bounds are inclusive. If one part ends on the 15th and the next starts on
                // the 15th, that day takes the qualification of whichever part comes first in
                // PartAmounts.
                if (timesheetPartAmount.PeriodStartDate <= day && timesheetPartAmount.PeriodEndDate >= day)
                {
                    return timesheetPartAmount.Contract.DriverQualificationsDenmark;
                }
            }
            return DenmarkDriverQualificationsType.NotSet;
        }
    }
}
