/*
 * Computes France minimal-pay amounts for days worked in France, on top of the shared
 * foreign-country calculator. For each day with a configured rate, it books the day's hours at the
 * qualification-based minimal rate, at the contract rate and as contract overhours, then adds
 * weekly overtime tiers and night and holiday day-additions. After the base Calculate finishes, it
 * can also add extra-addition days for trip accommodations in the period when the configuration
 * enables them. Rates come from a France configuration, chosen by date and by the driver
 * qualification found in the timesheet part amounts. The weekly overtime tiers rely on two
 * instance fields that carry a running total from one day's call to the next, so the days of a
 * week are expected to arrive together.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Holidays;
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
    public class TimesheetFranceWorkAmountsCalculator : TimesheetForeignCountryWorkAmountsCalculatorBase<MinimalRateWithQualificationsConfiguration<MinimalFranceRateConfigurationValue, DriverContractEntity.FranceDriverQualificationsType>>
    {
        /// <summary>
        /// Work time already counted in the current week, before the day now being processed; set
        /// back to zero when a day falls in a different week from _periodLastCheck.
        /// </summary>
        private TimeSpan _workingHoursInPeriod;
        /// <summary>
        /// Last day handled by CalculateMinimalOverhoursForDay; null before the first call, which
        /// skips the week comparison.
        /// </summary>
        private DateTime? _periodLastCheck;

        public TimesheetFranceWorkAmountsCalculator(Country country, TimesheetPartModel timesheetPart, List<TimesheetAmounts> localAmounts, List<DriverActivity> activitiesInPeriod, IUnitOfWorkFactory unitOfWorkFactory, IDriverContractReaderModel contractReader, IModelCreator modelCreator, IViolationRetriever violationRetriever, ICountriesDictionary countriesDictionary) : base(country, timesheetPart, localAmounts, activitiesInPeriod, unitOfWorkFactory, contractReader, modelCreator, violationRetriever, countriesDictionary)
        {
        }

        /// <summary>
        /// Takes the currency of the newest configured value that starts on or before the last day
        /// of the timesheet month, ignoring qualification; null when no configuration is loaded or
        /// no value starts early enough.
        /// </summary>
        public override CurrencyCode GetCurrency()
        {
            return
                MinimalRateConfiguration?.Values.Where(x => x.DateFrom <= TimesheetPart.MonthFirstDay.ToMonthLastDay())
                    .OrderByDescending(x => x.DateFrom).FirstOrDefault()?.RateCurrency;
        }

        /// <summary>
        /// Steps run in a fixed order: minimal-rate hours, then France overtime tiers and
        /// additions, then contract-rate hours, then contract overhours, then the base's extra
        /// values. A day with no configured rate or value returns before anything is added.
        /// </summary>
        public override void CalculateDayDependentValues(ForeignCountryWorkTimeTimesheetEvent workEvent, DateTime day, TimesheetForeignCountryAmounts amounts)
        {
            if (!ExistsRateForDay(day)) return;

            MinimalCountryRateConfigurationValue minimalCountryRateValue = GetMinimalRateConfigurationValue(day, amounts);
            if (minimalCountryRateValue == null) return;

            decimal rateValue = minimalCountryRateValue.RateValue;
            if (minimalCountryRateValue.RateType == MinimalCountryRateType.PerKm)
            {
                // A per-km rate is turned into the figure used below by dividing by 30 and
                // multiplying by 8, rounded to two places away from zero; for example 45.00
                // becomes 1.5 times 8, which is 12.00.
                rateValue = Math.Round((rateValue / 30.0M) * 8.0M, 2, MidpointRounding.AwayFromZero);
            }
            TimesheetForeignCurrencyRate foreignRate = new TimesheetForeignCurrencyRate(rateValue, minimalCountryRateValue.RateCurrency, 4);
            // The whole calculated work time of the day, overhours included, is charged at the
            // minimal rate. Components are keyed by rate, so days with the same rate add up in one
            // entry.
            amounts.AmountsForForeignCountryMinimalPayment.GetOrCreateAmountsComponent(foreignRate, () => new TimesheetAmountsForeignCountryMinimalPaymentComponent(Country, foreignRate, TimesheetAmountCalculationUnitType.Hours)).Duration += workEvent.CalculatedWorkTimeEvent.TimesheetDateToValue[day].CellValue.Value;

            // Passes the converted and work-years-adjusted rate, so the overtime tiers come from
            // the same hourly figure as the minimal payment.
            AdditionalForeignCountryDayDependentValues(workEvent, rateValue, minimalCountryRateValue.RateCurrency, day, amounts);

            TimesheetForeignCurrencyRate rateFromContract = new TimesheetForeignCurrencyRate(GetContractRateForDayInCountryCurrency(day, amounts), Country.Currency, 2);
            // Only the non-overtime part of the day goes to the contract rate: the day's overhours
            // are subtracted here and booked separately below.
            amounts.AmountsForForeignCountryPaymentFromContract.GetOrCreateAmountsComponent(rateFromContract, () => new TimesheetAmountsForeignCountryPaymentFromContractComponent(Country, rateFromContract, TimesheetAmountCalculationUnitType.Hours)).Duration += workEvent.CalculatedWorkTimeEvent.TimesheetDateToValue[day].CellValue.Value - workEvent.OverhoursChildEvent.TimesheetDateToValue[day].CellValue.Value;

            TimesheetForeignCurrencyRate secondRateFromContract = new TimesheetForeignCurrencyRate(
                GetMinimalContractRateForDayInCountryCurrency(day, amounts),
                Country.Currency, 2);
            // The day's overhours go to whichever container GetContainerForOverhours returns for
            // the contract rate and the minimal contract rate.
            GetContainerForOverhours(rateFromContract, secondRateFromContract, amounts).Duration += workEvent.OverhoursChildEvent.TimesheetDateToValue[day].CellValue.Value;

            AdditionalDayDependentValues(workEvent, day, amounts);
        }

        public override void Calculate(ForeignCountryWorkTimeTimesheetEvent workEvent, TimesheetForeignCountryAmounts amounts)
        {
            base.Calculate(workEvent, amounts);
            // Accommodation additions are added once per Calculate call, after the base work,
            // rather than inside the per-day path.
            AddAdditionForLongTripInFrance(amounts);
        }

        private void AddAdditionForLongTripInFrance(TimesheetForeignCountryAmounts amounts)
        {
            // Each accommodation dated within the amounts period, both ends included, counts as
            // one day at the addition valid for its date. Dates without an addition are skipped,
            // and two accommodations on the same date count as two days.
            if (MinimalRateConfiguration.AddExtraAditionForCountry)
            {
                // Points 2.b. and 2.c.
                foreach (TripAccommodation accommodation in AllTripAccomodations.Where(x => x.Date >= amounts.PeriodStartDate && x.Date <= amounts.PeriodEndDate))
                {
                    MinimalCountryRateConfigurationCountryAddition additionForCountry = MinimalRateConfiguration.GetCountryAdditionForDate(accommodation.Date, Country.Currency);
                    if (additionForCountry != null)
                    {
                        // The component is keyed by addition value and currency, so accommodation
                        // days with the same addition add up in one day-based entry.
                        TimesheetForeignCurrencyRate foreignRate = new TimesheetForeignCurrencyRate(additionForCountry.AdditionValue, additionForCountry.AdditionCurrency, 2);
                        amounts.AmountsForForeignCountryExtraAddtion.GetOrCreateAmountsComponent(foreignRate, () => new TimesheetAmountsForeignCountryExtraAdditionComponent(Country, foreignRate, TimesheetAmountCalculationUnitType.Days)).Duration += new TimeSpan(1, 0, 0, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Overtime tiers are worked out before the night and holiday additions, and all three use
        /// the foreign rate currency passed in.
        /// </summary>
        protected override void AdditionalForeignCountryDayDependentValues(ForeignCountryWorkTimeTimesheetEvent workEvent, decimal foreignCountryRateValue, CurrencyCode foreignCountryRateCurrency, DateTime day, TimesheetForeignCountryAmounts amounts)
        {
            CalculateMinimalOverhoursForDay(workEvent, foreignCountryRateValue, foreignCountryRateCurrency, day, amounts);

            AddAdditionForNightWork(workEvent, foreignCountryRateCurrency, day, amounts);
            AddAdditionForWorkOnHoliday(workEvent, foreignCountryRateCurrency, day, amounts);
        }

        /// <summary>
        /// When the option is on, raises the rate by seniority: at least 2, 5, 10 or 15 years give
        /// 2, 4, 6 or 8 percent. For example, 12.00 with 7 years gives 12.48. Fewer than 2 years,
        /// or the option off, leaves the rate as it is.
        /// </summary>
        private decimal IncludeDriverWorkYearsInRate(decimal rate, int workYears)
        {
            if (!MinimalRateConfiguration.IncreaseRateAccordingToWorkYears)
                return rate;

            if (workYears >= 15)
                return rate * 1.08M;
            if (workYears >= 10)
                return rate * 1.06M;
            if (workYears >= 5)
                return rate * 1.04M;
            if (workYears >= 2)
                return rate * 1.02M;

            return rate;
        }

        /// <summary>
        /// Dodatek za prace w nocy. Punkt 3 umowy
        /// </summary>
        private void AddAdditionForNightWork(ForeignCountryWorkTimeTimesheetEvent workEvent, CurrencyCode rateCurrency, DateTime day, TimesheetForeignCountryAmounts amounts)
        {
            if (!MinimalRateConfiguration.IncludeAdditionForNightTimeWork)
                return;

            // A day that is missing from the night child event, or that has zero night time, gets
            // no addition.
            if (!workEvent.MinimalNightWorkTimesheetChildEvent.TimesheetDateToValue.ContainsKey(day.Date))
                return;

            if (workEvent.MinimalNightWorkTimesheetChildEvent.TimesheetDateToValue[day].CellValue.Value ==
                TimeSpan.Zero)
                return;

            // Adds one day at a flat rate chosen only by whether night time passes three hours,
            // not by how much it passes.
            decimal rate = GetRateForNightWork(workEvent, day);
            TimesheetForeignCurrencyRate foreignRate = new TimesheetForeignCurrencyRate(rate, rateCurrency, 2);
            amounts.AmountsForForeignCountryNightWorkMinimalPayment.GetOrCreateAmountsComponent(foreignRate,
                () =>
                    new TimesheetAmountsForeignCountryNightWorkmMinimalPaymentComponent(Country,
                        foreignRate, TimesheetAmountCalculationUnitType.Days)).Duration += new TimeSpan(1, 0, 0, 0);
        }

        /// <summary>
        /// Dodatek za prace w niedzielę lub święto
        /// </summary>
        private void AddAdditionForWorkOnHoliday(ForeignCountryWorkTimeTimesheetEvent workEvent, CurrencyCode rateCurrency, DateTime day, TimesheetForeignCountryAmounts amounts)
        {
            if (!MinimalRateConfiguration.IncludeAdditionForHolidayWork)
                return;

            // A day counts only if it appears in the holiday child event, SundayChecker.IsHoliday
            // accepts it, and its recorded time is positive.
            if (!workEvent.MinimalHolidayWorkChildEvent.TimesheetDateToValue.ContainsKey(day))
                return;

            SundayChecker sundayChecker = new SundayChecker();
            if (!sundayChecker.IsHoliday(day))
                return;

            TimeSpan workTypeTimeForDay = workEvent.MinimalHolidayWorkChildEvent.TimesheetDateToValue[day].CellValue.Value;
            if (workTypeTimeForDay <= TimeSpan.Zero)
                return;

            // Adds one day per qualifying day at a flat rate chosen by qualification and by the
            // day's hours.
            decimal rate = GetRateForAdditionForWorkOnHoliday(day, workTypeTimeForDay);
            TimesheetForeignCurrencyRate foreignRate = new TimesheetForeignCurrencyRate(rate, rateCurrency, 2);
            amounts.AmountsForeignCountryAdditionForWorkOnHoliday.GetOrCreateAmountsComponent(foreignRate,
                () =>
                    new TimesheetAmountsForeignCountryAdditionForHolidayWorkComponent(Country,
                        foreignRate, TimesheetAmountCalculationUnitType.Days)).Duration += new TimeSpan(1, 0, 0, 0);
        }

        /// <summary>
        /// The five listed qualifications share the lower pair of rates: 24.20 for three hours or
        /// more and 10.40 below. Every other qualification value gets 28.36 or 14.34. Exactly three
        /// hours already counts as the higher tier.
        /// </summary>
        private decimal GetRateForAdditionForWorkOnHoliday(DateTime day, TimeSpan workTime)
        {
            DriverContractEntity.FranceDriverQualificationsType qualifications = GetDriverQualificationsForDay(day);
            switch (qualifications)
            {
                case DriverContractEntity.FranceDriverQualificationsType.VehiclesAbove19:
                case DriverContractEntity.FranceDriverQualificationsType.HighQualifiedTruckDriver:
                case DriverContractEntity.FranceDriverQualificationsType.VehiclesFrom3Comma5To11:
                case DriverContractEntity.FranceDriverQualificationsType.VehiclesFrom11To19:
                case DriverContractEntity.FranceDriverQualificationsType.VehiclesTo3Comma5:
                    if (workTime >= new TimeSpan(3, 0, 0))
                    {
                        return 24.20M;
                    }

                    return 10.40M;
                default:
                    if (workTime >= new TimeSpan(3, 0, 0))
                    {
                        return 28.36M;
                    }

                    return 14.34M;
            }
        }

        /// <summary>
        /// Zero night time gives 0. Up to and including three hours gives 10.22, and anything
        /// longer gives 23.77, so exactly 3:00 still takes the lower rate.
        /// </summary>
        private decimal GetRateForNightWork(ForeignCountryWorkTimeTimesheetEvent workEvent, DateTime day)
        {
            if (workEvent.MinimalNightWorkTimesheetChildEvent.TimesheetDateToValue[day].CellValue.Value == TimeSpan.Zero)
                return 0.0M;

            if (workEvent.MinimalNightWorkTimesheetChildEvent.TimesheetDateToValue[day.Date].CellValue.Value <= new TimeSpan(3, 0, 0))
                return 10.22M;

            return 23.77M;
        }

        /// <summary>
        /// Splits the day's work time into two weekly overtime tiers using the running weekly
        /// total. Hours beyond 35 and up to 43 get 25 percent of the rate, and hours beyond 43 get
        /// 50 percent. Each tier subtracts what earlier days of the week already used, so only the
        /// new excess from this day is added.
        /// </summary>
        private void CalculateMinimalOverhoursForDay(ForeignCountryWorkTimeTimesheetEvent workEvent, decimal rateValue, CurrencyCode rateCurrency, DateTime day, TimesheetForeignCountryAmounts amounts)
        {
            if (_periodLastCheck != null)
            {
                // A day in a different week from the previous call starts a new total; a week
                // whose days are split by another week's days would restart from zero.
                if (day.GetFirstDayOfWeekForThisDate() != _periodLastCheck.Value.GetFirstDayOfWeekForThisDate())
                {
                    _periodLastCheck = null;
                    _workingHoursInPeriod = TimeSpan.Zero;
                }
            }

            _periodLastCheck = day;

            TimeSpan dayWorkTime = workEvent.CalculatedWorkTimeEvent.TimesheetDateToValue[day].CellValue.Value;

            // Trace with 40h before this day and 6h today: the first tier was 5h before and is
            // min(11h, 8h) = 8h after, so 3h go at 25 percent; the second tier is 40 + 6 - 43 - 0
            // = 3h at 50 percent.
            TimeSpan secondLevelHours = new TimeSpan(43, 0, 0);
            TimeSpan firstLevelHours = new TimeSpan(35, 0, 0);

            // Second-tier hours already used before this day: the weekly total minus 43, never
            // below zero.
            TimeSpan totalLimitedCalcSecondLevelHours = _workingHoursInPeriod - secondLevelHours;
            totalLimitedCalcSecondLevelHours = LimitToPeriod(totalLimitedCalcSecondLevelHours, TimeSpan.Zero);

            TimeSpan currentLimitedCalcSecondLevelHours = _workingHoursInPeriod + dayWorkTime - secondLevelHours -
                                                          totalLimitedCalcSecondLevelHours;
            currentLimitedCalcSecondLevelHours = LimitToPeriod(currentLimitedCalcSecondLevelHours, TimeSpan.Zero);

            TimeSpan totalLimitedCalcFirstLevelHours = _workingHoursInPeriod - firstLevelHours;
            // The first tier is capped at 8 hours, the span from 35 to 43.
            totalLimitedCalcFirstLevelHours = LimitToPeriod(totalLimitedCalcFirstLevelHours, TimeSpan.Zero, new TimeSpan(8, 0, 0));

            TimeSpan currentLimitedCalcFirstLevelHours = _workingHoursInPeriod + dayWorkTime - firstLevelHours;
            currentLimitedCalcFirstLevelHours = LimitToPeriod(currentLimitedCalcFirstLevelHours, TimeSpan.Zero, new TimeSpan(8, 0, 0)) - totalLimitedCalcFirstLevelHours;

            if (currentLimitedCalcSecondLevelHours > TimeSpan.Zero)
            {
                // Tier rates keep four decimals, as the minimal rate does.
                TimesheetForeignCurrencyRate secondLevelRate = new TimesheetForeignCurrencyRate(rateValue * 0.5M, rateCurrency, 4);

                amounts.AmountsForForeignCountryOverhoursMinimalPayment.GetOrCreateAmountsComponent(secondLevelRate,
                        () => new TimesheetAmountsForeignCountryOverhoursSecondLevelMinimalPaymentComponent(Country, secondLevelRate, TimesheetAmountCalculationUnitType.Hours))
                    .Duration += currentLimitedCalcSecondLevelHours;
            }

            if (currentLimitedCalcFirstLevelHours > TimeSpan.Zero)
            {
                TimesheetForeignCurrencyRate firstLevelRate = new TimesheetForeignCurrencyRate(rateValue * 0.25M, rateCurrency, 4);

                amounts.AmountsForForeignCountryOverhoursMinimalPayment.GetOrCreateAmountsComponent(firstLevelRate,
                        () => new TimesheetAmountsForeignCountryOverhoursFirstLevelMinimalPaymentComponent(Country, firstLevelRate, TimesheetAmountCalculationUnitType.Hours))
                    .Duration += currentLimitedCalcFirstLevelHours;
            }

            // Added only after the tiers are worked out, so the totals above hold just the earlier
            // days of the week.
            _workingHoursInPeriod += workEvent.CalculatedWorkTimeEvent.TimesheetDateToValue[day].CellValue.Value;
        }

        /// <summary>
        /// Clamps a value between optional bounds, and a null bound is ignored. The minimum is
        /// applied first, so if the bounds cross, the maximum wins.
        /// </summary>
        private TimeSpan LimitToPeriod(TimeSpan valueToLimit, TimeSpan? minimalValue, TimeSpan? maximalValue = null)
        {
            TimeSpan limitedValue = valueToLimit;

            if (minimalValue != null)
            {
                if (limitedValue < minimalValue.Value)
                    limitedValue = minimalValue.Value;
            }

            if (maximalValue != null)
            {
                if (limitedValue > maximalValue.Value)
                    limitedValue = maximalValue.Value;
            }

            return limitedValue;
        }

        /// <summary>
        /// True only when a configuration is loaded and it has a value for the date and the
        /// driver's qualification on that day.
        /// </summary>
        protected override bool ExistsRateForDay(DateTime day)
        {
            if (MinimalRateConfiguration == null) return false;
            return MinimalRateConfiguration.ExistsValueForDate(day, GetDriverQualificationsForDay(day));
        }

        /// <summary>
        /// Opens a connection from the factory, loads the France rates and disposes the connection
        /// before returning them.
        /// </summary>
        protected override MinimalRateWithQualificationsConfiguration<MinimalFranceRateConfigurationValue, DriverContractEntity.FranceDriverQualificationsType> LoadRateConfiguration()
        {
            using (IUnitOfWork connection = UnitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                MinimalCountryRateConfigurationStorage configStorage = new MinimalCountryRateConfigurationStorage(connection);
                return configStorage.LoadFranceRatesConfiguration();
            }
        }

        /// <summary>
        /// Returns the configured value for the date and the day's qualification, with its
        /// RateValue set to the result of IncludeDriverWorkYearsInRate for the amounts' work years;
        /// null when there is no configuration or no matching value.
        /// </summary>
        protected override MinimalCountryRateConfigurationValue GetMinimalRateConfigurationValue(DateTime day, TimesheetForeignCountryAmounts amounts)
        {
            if (MinimalRateConfiguration == null) return null;
            MinimalFranceRateConfigurationValue value = MinimalRateConfiguration.GetValueForDate(day, GetDriverQualificationsForDay(day));
            if (value == null) return null;

            value.RateValue = IncludeDriverWorkYearsInRate(value.RateValue, amounts.DriverWorkYears);

            return value;
        }

        /// <summary>
        /// Takes the contract of the first part amounts whose period includes the day, both ends
        /// included. A day outside every period falls back to VehiclesTo3Comma5.
        /// </summary>
        protected virtual DriverContractEntity.FranceDriverQualificationsType GetDriverQualificationsForDay(DateTime day)
        {
            foreach (TimesheetAmounts aLocalAmount in TimesheetPart.PartAmounts)
            {
                if (aLocalAmount.PeriodStartDate <= day && aLocalAmount.PeriodEndDate >= day)
                {
                    return aLocalAmount.Contract.DriverQualifications;
                }
            }

            return DriverContractEntity.FranceDriverQualificationsType.VehiclesTo3Comma5;
        }
    }
}
