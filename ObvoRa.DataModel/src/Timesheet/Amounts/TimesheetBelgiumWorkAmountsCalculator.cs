/*
 * Works out the Belgium-specific amounts for work done abroad, on top of the shared
 * foreign-country base calculator, which it feeds through overridden hooks. The rate configuration
 * is loaded from storage. For each day, a value is picked using the Belgium qualification from the
 * contract whose period covers that day. That value's rate is raised by a work-years step and an
 * optional sanitary addition. A per-day hook adds night-work hours at a rate that depends on the
 * driver's age. After the base calculation, each trip accommodation inside the amounts period adds
 * one extra-addition day.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using ObvoRa.DataModel.Violation;
using ObvoRa.DataModel.Containers.Dictionaries;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class TimesheetBelgiumWorkAmountsCalculator : TimesheetForeignCountryWorkAmountsCalculatorBase<MinimalRateWithQualificationsConfiguration<MinimalBelgiumRateConfigurationValue, DriverContractEntity.BelgiumDriverQualificationsType>>
    {
        /// <summary>
        /// Night-work and extra-addition rates built in this class use four-digit precision.
        /// </summary>
        protected override int ForeignCountryRatePrecision
        {
            get { return 4; }
        }

        public TimesheetBelgiumWorkAmountsCalculator(Country country, TimesheetPartModel timesheetPart, List<TimesheetAmounts> localAmounts, List<DriverActivity> activitiesInPeriod, IUnitOfWorkFactory unitOfWorkFactory, IDriverContractReaderModel contractReader, IModelCreator modelCreator, IViolationRetriever violationRetriever, ICountriesDictionary countriesDictionary)
            : base(country, timesheetPart, localAmounts, activitiesInPeriod, unitOfWorkFactory, contractReader, modelCreator, violationRetriever, countriesDictionary)
        {
        }

        /// <summary>
        /// Uses the currency of the latest configuration value that starts on or before the last
        /// day of the timesheet month. For example, with values starting in January and June, a
        /// March timesheet uses the January value. Returns null when there is no configuration or
        /// no value has started by then.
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

        public override void Calculate(ForeignCountryWorkTimeTimesheetEvent workEvent, TimesheetForeignCountryAmounts amounts)
        {
            // The base calculation runs first; extra additions are appended once per call, after
            // the day-dependent amounts.
            base.Calculate(workEvent, amounts);
            AddExtraAddition(amounts);
        }

        /// <summary>
        /// The only Belgium day-dependent extra is night work; foreignCountryRateValue is not used
        /// here.
        /// </summary>
        protected override void AdditionalForeignCountryDayDependentValues(ForeignCountryWorkTimeTimesheetEvent workEvent, decimal foreignCountryRateValue, CurrencyCode foreignCountryRateCurrency, DateTime day, TimesheetForeignCountryAmounts amounts)
        {
            AddAdditionForNightWork(workEvent, foreignCountryRateCurrency, day, amounts);
        }

        private void AddAdditionForNightWork(ForeignCountryWorkTimeTimesheetEvent workEvent, CurrencyCode rateCurrency, DateTime day, TimesheetForeignCountryAmounts amounts)
        {
            // When the configuration flag is off, no night-work component is created for any day.
            if (!MinimalRateConfiguration.IncludeAdditionForNightTimeWork)
                return;

            // A day with no night-work cell, or with a zero duration, adds nothing.
            if (!workEvent.MinimalNightWorkTimesheetChildEvent.TimesheetDateToValue.ContainsKey(day.Date) ||
                workEvent.MinimalNightWorkTimesheetChildEvent.TimesheetDateToValue[day].CellValue.Value == TimeSpan.Zero)
            {
                return;
            }

            decimal rate = GetRateForNightWork(day);
            
            // The age-dependent night rate is paired with the day's rate currency, so that pair
            // keys the component.
            TimesheetForeignCurrencyRate foreignRate = new TimesheetForeignCurrencyRate(rate, rateCurrency, ForeignCountryRatePrecision);
            // Components are keyed by rate, so hours at the same rate add up in one component. For
            // example, 2h and 3h on two days at 1.1565 give a single 5h component. A day at 1.4450
            // opens a separate component.
            amounts.AmountsForForeignCountryNightWorkMinimalPayment
                .GetOrCreateAmountsComponent(foreignRate, () => new TimesheetAmountsForeignCountryNightWorkmMinimalPaymentComponent(Country, foreignRate, TimesheetAmountCalculationUnitType.Hour))
                .Duration += workEvent.MinimalNightWorkTimesheetChildEvent.TimesheetDateToValue[day].CellValue.Value;
        }

        /// <summary>
        /// Without a recorded birthday, the lower night rate 1.1565 is used.
        /// </summary>
        private decimal GetRateForNightWork(DateTime day)
        {
            if (!TimesheetPart.Timesheet.Driver.Birthday.HasValue)
                return 1.1565M;

            // Age on the given day: the year difference, less one if the birthday has not yet come
            // round that year. For example, a driver born in June, checked in March fifty years
            // later, gives 50 minus 1 = 49, so the lower rate applies.
            int driverYears = day.Year - TimesheetPart.Timesheet.Driver.Birthday.Value.Year;
            if (TimesheetPart.Timesheet.Driver.Birthday.Value.Date > day.AddYears(-driverYears))
            {
                driverYears--;
            }

            // From age 50 onward the higher night rate 1.4450 applies.
            return driverYears >= 50 ? 1.4450M : 1.1565M;
        }

        private void AddExtraAddition(TimesheetForeignCountryAmounts amounts)
        {
            // When the flag is off, no extra-addition days are added.
            if (!MinimalRateConfiguration.AddExtraAditionForCountry)
                return;

            // Only accommodations dated within the inclusive period of these amounts count.
            var tripAccomodations = AllTripAccomodations.Where(
                x => x.Date >= amounts.PeriodStartDate && x.Date <= amounts.PeriodEndDate);

            foreach (TripAccommodation accomodation in tripAccomodations)
            {
                // The addition is looked up by the accommodation's date and this country's
                // currency. Dates without an addition are skipped.
                MinimalCountryRateConfigurationCountryAddition additionToAdd =
                    MinimalRateConfiguration.GetCountryAdditionForDate(accomodation.Date, Country.Currency);

                if (additionToAdd != null)
                {
                    TimesheetForeignCurrencyRate foreignCountryRate =
                        new TimesheetForeignCurrencyRate(
                            additionToAdd.AdditionValue,
                            additionToAdd.AdditionCurrency,
                        ForeignCountryRatePrecision);
                    
                    // Each accommodation adds one whole day to the component keyed by the
                    // addition's rate, so accommodations with equal rates add up in one component.
                    amounts.AmountsForForeignCountryExtraAddtion
                        .GetOrCreateAmountsComponent(foreignCountryRate, () => new TimesheetAmountsForeignCountryExtraAdditionComponent(Country, foreignCountryRate, TimesheetAmountCalculationUnitType.Days))
                        .Duration += new TimeSpan(1, 0, 0, 0);
                }
            }
        }

        /// <summary>
        /// Adds a fixed increment for the highest work-years threshold reached. Checks run from 20
        /// years downward, so the first match wins. For example, 12 years matches the 10-year step
        /// and returns rate + 0.2725. Under one year, or with the flag off, the rate is returned
        /// unchanged.
        /// </summary>
        private decimal IncludeDriverWorkYearsInRate(decimal rate, int workYears)
        {
            if (!MinimalRateConfiguration.IncreaseRateAccordingToWorkYears)
                return rate;

            if (workYears >= 20)
            {
                return rate + 0.3825M;
            }

            if (workYears >= 15)
            {
                return rate + 0.3275M;
            }

            if (workYears >= 10)
            {
                return rate + 0.2725M;
            }

            if (workYears >= 8)
            {
                return rate + 0.2175M;
            }

            if (workYears >= 5)
            {
                return rate + 0.1625M;
            }

            if (workYears >= 3)
            {
                return rate + 0.1075M;
            }

            return workYears >= 1 ? rate + 0.0525M : rate;
        }

        protected override bool ExistsRateForDay(DateTime day)
        {
            // Without a loaded configuration, no day has a rate.
            if (MinimalRateConfiguration == null)
                return false;

            return MinimalRateConfiguration.ExistsValueForDate(day, GetDriverQualificationsForDay(day));
        }

        protected override MinimalRateWithQualificationsConfiguration<MinimalBelgiumRateConfigurationValue, DriverContractEntity.BelgiumDriverQualificationsType> LoadRateConfiguration()
        {
            // The unit of work is disposed when the using block ends, so loading takes place
            // inside its scope.
            using (IUnitOfWork unitOfWork = UnitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                MinimalCountryRateConfigurationStorage storage = new MinimalCountryRateConfigurationStorage(unitOfWork);
                return storage.LoadBelgiumRatesConfiguration();
            }
        }

        /// <summary>
        /// Returns null when there is no configuration or no value for that day and qualification.
        /// </summary>
        protected override MinimalCountryRateConfigurationValue GetMinimalRateConfigurationValue(DateTime day, TimesheetForeignCountryAmounts amounts)
        {
            if (MinimalRateConfiguration == null)
                return null;

            MinimalBelgiumRateConfigurationValue valueForDay = MinimalRateConfiguration.GetValueForDate(day, GetDriverQualificationsForDay(day));
            if (valueForDay == null)
                return null;

            // The work-years step is added first, then the sanitary addition. For example, a base
            // of 14.0000 with 6 work years and both flags on gives 14.0000 + 0.1625 + 1.3920 =
            // 15.5545.
            valueForDay.RateValue = IncludeDriverWorkYearsInRate(valueForDay.RateValue, amounts.DriverWorkYears);

            if (MinimalRateConfiguration.IncludeSanitaryAddition)
            {
                valueForDay.RateValue += 1.3920M;
            }

            return valueForDay;
        }

        /// <summary>
        /// The first part amounts whose inclusive period contains the day decide the qualification.
        /// NotSet is returned when no period covers the day.
        /// </summary>
        protected virtual DriverContractEntity.BelgiumDriverQualificationsType GetDriverQualificationsForDay(DateTime day)
        {
            foreach (TimesheetAmounts amounts in TimesheetPart.PartAmounts)
            {
                if (amounts.PeriodStartDate <= day && amounts.PeriodEndDate >= day)
                {
                    return amounts.Contract.DriverQualificationsBelgium;
                }
            }

            return DriverContractEntity.BelgiumDriverQualificationsType.NotSet;

        }
    }
}
