/*
 * Computes the extra foreign-currency amounts for work in Austria: day overtime, week overtime,
 * night work and a fixed per-hour country addition. Given one day's work event, the foreign rate
 * value and currency, AdditionalForeignCountryDayDependentValues runs the four additions in turn.
 * Each addition is gated by its own configuration switch or condition and adds hours to its own
 * collection on the amounts object. Rates come from a configuration keyed by date, the driver's
 * Austrian qualification and work years, then raised by contract flags. Week overtime is added
 * once per week per calculator instance, tracked in _processedWeekOvertime.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;
using ObvoRa.DataModel.Violation;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class TimesheetAustriaWorkAmountsCalculator :
    TimesheetForeignCountryWorkAmountsCalculatorBase<MinimalRateWithQualificationsAndYearsConfiguration<MinimalAustriaRateConfigurationValue, DriverContractEntity.AustriaDriverQualificationsType, DriverWorkYearsPeriods>> {
        /// <summary>
        /// First days of the weeks whose overtime has already been added. Every day of a week
        /// reaches AdditionForWeekOvertime, and this set stops the week's excess over 40 hours from
        /// being counted again. The set lives as long as the calculator, so an instance reused for
        /// another run would skip weeks already recorded here.
        /// </summary>
        private readonly HashSet<DateTime> _processedWeekOvertime;

        public TimesheetAustriaWorkAmountsCalculator(Country country, TimesheetPartModel timesheetPart, List<TimesheetAmounts> localAmounts,
            List<DriverActivity> activitiesInPeriod, IUnitOfWorkFactory unitOfWorkFactory,
            IDriverContractReaderModel contractReader, IModelCreator modelCreator, IViolationRetriever violationRetriever, ICountriesDictionary countriesDictionary)
            : base(country, timesheetPart, localAmounts, activitiesInPeriod, unitOfWorkFactory,
                contractReader, modelCreator, violationRetriever, countriesDictionary)
        {
            _processedWeekOvertime = new HashSet<DateTime>();
        }

        /// <summary>
        /// Picks the configuration value with the latest DateFrom on or before the last day of the
        /// timesheet month. For example, with values from January and July and a March timesheet,
        /// the January value's currency is used. Returns null when there is no configuration or no
        /// value starts early enough.
        /// </summary>
        public override CurrencyCode GetCurrency()
        {
            return MinimalRateConfiguration == null ? null : MinimalRateConfiguration.Values
                .Where(x => x.DateFrom <= TimesheetPart.MonthFirstDay.ToMonthLastDay())
                .OrderByDescending(x => x.DateFrom).FirstOrDefault()?.RateCurrency;
        }

        protected override void AdditionalForeignCountryDayDependentValues(ForeignCountryWorkTimeTimesheetEvent workEvent, decimal foreignCountryRateValue, CurrencyCode foreignCountryRateCurrency, DateTime day, TimesheetForeignCountryAmounts amounts)
        {
            // The contract is looked up once from the period start and is used only by the
            // night-work addition.
            var activeContract = ContractReader.FindFirstContractValidAfterDate(amounts.PeriodStartDate);

            AdditionForOvertime(workEvent, foreignCountryRateValue, foreignCountryRateCurrency, day, amounts);

            AdditionForWeekOvertime(foreignCountryRateValue, foreignCountryRateCurrency, day, amounts);

            AddAdditionForNightWork(workEvent, foreignCountryRateCurrency, day, amounts, activeContract);

            ExtraAdditionForCountry(workEvent, foreignCountryRateCurrency, day, amounts);
        }

        private void AddAdditionForNightWork(ForeignCountryWorkTimeTimesheetEvent workEvent, CurrencyCode rateCurrency, DateTime day, TimesheetForeignCountryAmounts amounts, DriverContract activeContract)
        {
            // Night work is paid only for qualifications that IsTransportOfPeopleInAustria
            // accepts; every other driver gets nothing here.
            if (!GetDriverQualificationsForDay(day).IsTransportOfPeopleInAustria()) return;
            // Skips days that have no entry in the night-work child event or only zero night time.
            if (!workEvent.MinimalNightWorkTimesheetChildEvent.TimesheetDateToValue.ContainsKey(day.Date)
                || workEvent.MinimalNightWorkTimesheetChildEvent.TimesheetDateToValue[day].CellValue.Value == TimeSpan.Zero) return;

            // The rate is 0 when no contract is found. The component is still created at rate 0
            // and still receives the hours.
            var amount = GetRateForNightWork(day, amounts, activeContract);

            var foreignRate = new TimesheetForeignCurrencyRate(amount, rateCurrency, 2);
            amounts.AmountsForForeignCountryNightWorkMinimalPayment.GetOrCreateAmountsComponent(foreignRate,
                () => new TimesheetAmountsForeignCountryNightWorkmMinimalPaymentComponent(Country, foreignRate, TimesheetAmountCalculationUnitType.Hours)).Duration +=
                    workEvent.MinimalNightWorkTimesheetChildEvent.TimesheetDateToValue[day].CellValue.Value;

        }

        /// <summary>
        /// Combines two independent contract flags. For example, with night duty, a configured
        /// value of 10.00 and no other contract additions, the rate is 10.00. If the night shift
        /// flag is also set, 1.01 is added, giving 11.01. The configured value already includes the
        /// dirty and strenuous additions applied in GetMinimalRateConfigurationValue.
        /// </summary>
        private decimal GetRateForNightWork(DateTime day, TimesheetForeignCountryAmounts amounts, DriverContract activeContract)
        {
            if (activeContract == null) return 0.0m;

            var currentAmount = 0.0m;

            if (activeContract.AdditionForNightDutyInAustria)
            {
                var value = GetMinimalRateConfigurationValue(day, amounts);
                if (value != null)
                {
                    currentAmount += value.RateValue;
                }
            }

            if (activeContract.AdditionForNightShiftInAustria)
            {
                currentAmount += (decimal)1.01;
            }

            return currentAmount;
        }

        private void AdditionForOvertime(ForeignCountryWorkTimeTimesheetEvent workEvent, decimal foreignCountryRateValue, CurrencyCode foreignCountryRateCurrency, DateTime day, TimesheetForeignCountryAmounts amounts)
        {
            if (!MinimalRateConfiguration.IncludeAdditionForDayOvertime) return;

            // Only time beyond 8 hours in the day counts. For example, 10:30 worked gives 2:30 at
            // half the day's rate, so a rate of 14.00 is booked at 7.00. Days of 8 hours or less
            // add nothing.
            var overhours = workEvent.TimesheetDateToValue[day].CellValue.Value - new TimeSpan(8, 0, 0);
            if (overhours > TimeSpan.Zero)
            {
                var foreignRate = new TimesheetForeignCurrencyRate(foreignCountryRateValue * (decimal)0.5, foreignCountryRateCurrency, 2);
                amounts.AmountsForForeignCountryOverhoursMinimalPayment.GetOrCreateAmountsComponent(foreignRate,
                () => new TimesheetAmountsForeignCountryOverhoursMinimalPaymentComponent(Country, foreignRate, TimesheetAmountCalculationUnitType.Hours)).Duration +=
                 overhours;
            }
        }

        private void ExtraAdditionForCountry(ForeignCountryWorkTimeTimesheetEvent workEvent, CurrencyCode foreignCountryRateCurrency, DateTime day, TimesheetForeignCountryAmounts amounts)
        {
            if (!MinimalRateConfiguration.AddExtraAditionForCountry) return;

            // A fixed rate of 2.2 per hour applied to all of the day's work time. Only the
            // currency is taken from the foreign rate, not its value.
            const decimal rateAmount = (decimal)2.2;
            var foreignRate = new TimesheetForeignCurrencyRate(rateAmount, foreignCountryRateCurrency, 2);
            amounts.AmountsForForeignCountryExtraAddtion.GetOrCreateAmountsComponent(foreignRate,
                () => new TimesheetAmountsForeignCountryExtraAdditionComponent(Country, foreignRate, TimesheetAmountCalculationUnitType.Hours)).Duration +=
                    workEvent.TimesheetDateToValue[day].CellValue.Value;
        }

        private void AdditionForWeekOvertime(decimal foreignCountryRateValue, CurrencyCode foreignCountryRateCurrency, DateTime day, TimesheetForeignCountryAmounts amounts)
        {
            if (!MinimalRateConfiguration.IncludeAdditionForWeekOvertime) return;

            // Weeks are keyed by their first day. The week is costed at the rate of whichever of
            // its days reaches this point first.
            var firstDayOfWeek = day.GetFirstDayOfWeekForThisDate();
            if (_processedWeekOvertime.Contains(firstDayOfWeek)) return;

            ProcessWeekOvertime(firstDayOfWeek, foreignCountryRateValue, foreignCountryRateCurrency, amounts);

            _processedWeekOvertime.Add(firstDayOfWeek);
        }

        protected override bool ExistsRateForDay(DateTime day)
        {
            // Only the day and the qualification decide whether a rate exists; work years are not
            // checked here.
            if (MinimalRateConfiguration == null) return false;
            return MinimalRateConfiguration.ExistsValueForDate(day, GetDriverQualificationsForDay(day));
        }

        protected override MinimalRateWithQualificationsAndYearsConfiguration<MinimalAustriaRateConfigurationValue, DriverContractEntity.AustriaDriverQualificationsType, DriverWorkYearsPeriods> LoadRateConfiguration()
        {
            // The connection is disposed when the using block ends, and each call reads the
            // configuration again through the storage.
            using (var connection = UnitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var rateReader = new MinimalCountryRateConfigurationStorage(connection);
                return rateReader.LoadAustriaRatesConfiguration();
            }
        }

        protected override MinimalCountryRateConfigurationValue GetMinimalRateConfigurationValue(DateTime day, TimesheetForeignCountryAmounts amounts)
        {
            if (MinimalRateConfiguration == null) return null;
            // Contract flags raise the configured rate in a fixed order. For example, from 12.34:
            // the dirty-work flag adds 12.34 * 0.1 rounded to a whole unit, so 1, giving 13.34.
            // The strenuous flag adds 1.01, giving 14.35. The second strenuous flag adds 1.25,
            // giving 15.60. With no contract found, none of these additions apply.
            var contract = ContractReader.FindFirstContractValidAfterDate(amounts.PeriodStartDate);
            var value = MinimalRateConfiguration.GetValueForDate(day, GetDriverQualificationsForDay(day), amounts.DriverWorkYears);
            if (value == null) return null;
            if (contract?.AdditionForDirtyWorkInAustria == true)
            {
                value.RateValue += Math.Round(value.RateValue * (decimal)0.1, MidpointRounding.AwayFromZero);
            }
            if (contract?.AdditionForStrenuousWorkInAustria == true)
            {
                value.RateValue += (decimal)1.01;
            }
            if (contract?.SecondAdditionForStrenuousWorkInAustria == true)
            {
                value.RateValue += (decimal)1.25;
            }
            return value;
        }

        /// <summary>
        /// Returns the qualification of the first part whose period contains the day, with both
        /// ends inclusive. It falls back to VehiclesTo3Comma5Standard when no part covers the day.
        /// </summary>
        protected virtual DriverContractEntity.AustriaDriverQualificationsType GetDriverQualificationsForDay(DateTime day)
        {
            foreach (var contract in TimesheetPart.PartAmounts)
            {
                if (contract.PeriodStartDate <= day && contract.PeriodEndDate >= day)
                    return contract.Contract.DriverQualificationsAustria;
            }
            return DriverContractEntity.AustriaDriverQualificationsType.VehiclesTo3Comma5Standard;
        }
        
        private void ProcessWeekOvertime(DateTime weekFirstDay, decimal rateValue, CurrencyCode rateCurrency, TimesheetForeignCountryAmounts amounts)
        {
            // The week's end is found by adding seven days to the local-time form of the first
            // day, then converting back.
            var nextWeekFirstDay = weekFirstDay.ConvertToLocalTime().AddDays(7).ConvertToUniversalTime();
            // Only Driving and Work activities count, taken from the activities in the period
            // between the two week borders.
            var weekWorkTime = ActivitiesInPeriod.SortedListGetEventsBetweenCutAtBorder(weekFirstDay, nextWeekFirstDay)
                .Where(x => x.Type == DriverActivity.ActivityTypes.Driving || x.Type == DriverActivity.ActivityTypes.Work)
                .Aggregate(TimeSpan.Zero, (sum, value) => sum + value.Duration);

            // For example, 46 hours of driving and work in the week gives 6 hours at half the
            // rate. A week of 40 hours or less adds nothing.
            var max = new TimeSpan(40, 0, 0);
            if (weekWorkTime <= max) return;

            var overworkTime = weekWorkTime - max;

            var weekOvertimeRate = new TimesheetForeignCurrencyRate(rateValue * (decimal)0.5, rateCurrency, 2);
            amounts.AmountsForForeignCountryWeekOverhours.GetOrCreateAmountsComponent(weekOvertimeRate, () =>
                new TimesheetAmountsForeignCountryWeekOvertimeComponent(Country, weekOvertimeRate,
                    TimesheetAmountCalculationUnitType.Hours)).Duration += overworkTime;
        }
    }
}
