/*
 * Computes additional amounts for a timesheet, grouped by main contract: weekly overtime, Sunday
 * or holiday work not returned with time off, and postponed overtime left unsettled from earlier
 * months. Calculate gathers every part's amounts and splits them into runs of consecutive amounts
 * that belong to one main contract. It skips runs that the configuration and the active month
 * exclude, then runs the three calculations on each remaining run. Each calculation stores its
 * result on the last amounts of the run and removes a stale component when nothing is due.
 * Timesheet parts are looked up by the start date of each amounts' period.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Amounts.EventAmounts;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    /// <summary>
    /// The timesheet passed in is changed in place. Results are either overwritten or rebuilt from
    /// zero rather than added to earlier values, so a repeated Calculate does not accumulate them.
    /// </summary>
    public class TimesheetAdditionalAmountsForTimesheetCalculator
    {
        private readonly TimesheetConfiguration _configuration;
        private readonly TimesheetModel _timesheet;
        private readonly IDriverContractReaderModel _contractReader;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        public TimesheetAdditionalAmountsForTimesheetCalculator(TimesheetModel timesheet, TimesheetConfiguration configuration, IDriverContractReaderModel contractReader, IUnitOfWorkFactory unitOfWorkFactory)
        {
            _timesheet = timesheet;
            _configuration = configuration;
            _contractReader = contractReader;
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        public void Calculate()
        {
            // Amounts are flattened in part order, and the grouping below compares each amounts
            // with the one before it.
            var allAmounts = _timesheet.TimesheetParts.SelectMany(x => x.PartAmounts).ToList();
            if (allAmounts.Count == 0) return;
            
            foreach (var amounts in GroupAmountsByContract(allAmounts))
            {
                // When no main contract is active at the start of the run's last period, the end
                // date falls back to DateTime.MaxValue.
                var contractEndDate = _contractReader.FindActiveMainContract(amounts.Last().PeriodStartDate)?.EndDate ?? DateTime.MaxValue;

                // Unless all months are calculated, a run is skipped when the active part is not
                // the last part and the run does not end on its contract's end date. The object
                // casts make the part check a reference comparison.
                if (!_configuration.CalculateAllMonthsForPeriod && (object)_timesheet.ActiveTimesheetPart != (object)_timesheet.TimesheetParts.Last() && amounts.Last().PeriodEndDate != contractEndDate)
                {
                    continue;
                }

                if (!_configuration.CalculateAllMonthsForPeriod)
                {
                    // A run that ends wholly before the active month is also skipped. For example,
                    // a run ending 31 January is skipped when the active part starts 1 March.
                    if (amounts.Max(x => x.PeriodEndDate) < _timesheet.ActiveTimesheetPart.MonthFirstDay)
                    {
                        continue;
                    }
                }

                CalculateWeekOverhours(amounts);
                CalculateSundayOrHolidayWork(amounts);
                CalculateUnsettledAmountsFromPreviousMonths(amounts);
            }
        }

        /// <summary>
        /// The first amounts always opens a run without any contract lookup. Each later amounts
        /// looks up its contract and uses the parent when there is one. If that contract starts
        /// after the run's last period end, the run is closed and a new one opens; for example, a
        /// run ends 31 March and the main contract starts 1 April. Amounts with no active contract
        /// are dropped and join no run.
        /// </summary>
        private List<List<TimesheetAmounts>> GroupAmountsByContract(List<TimesheetAmounts> allAmounts)
        {
            var result = new List<List<TimesheetAmounts>>();
            var gruppedByMainContract = new List<TimesheetAmounts>();

            foreach (var amounts in allAmounts)
            {
                if (!gruppedByMainContract.Any())
                {
                    gruppedByMainContract.Add(amounts);
                    continue;
                }

                var contract = _contractReader.FindActiveContract(amounts.PeriodStartDate);
                if (contract == null) continue;

                contract = contract.Parent ?? contract;

                if (gruppedByMainContract.Last().PeriodEndDate < contract.StartDate)
                {
                    result.Add(gruppedByMainContract);
                    gruppedByMainContract = new List<TimesheetAmounts> {amounts};
                }
                else
                {
                    gruppedByMainContract.Add(amounts);
                }
            }

            // The open run is added after the loop, and it is empty only when the input was empty.
            if (gruppedByMainContract.Any()) result.Add(gruppedByMainContract);
            return result;
        }

        /// <summary>
        /// Asks TimesheetWeekOverhoursCalculator for the weekly hour limits of the run, then for
        /// the total overhours measured against them.
        /// </summary>
        private void CalculateWeekOverhours(List<TimesheetAmounts> timesheetAmounts)
        {
            var timesheetWeekOvertimeAmountComponent =
                new TimesheetWeekOverhoursCalculator(_timesheet, _configuration, _unitOfWorkFactory);
            var maxWeekHoursPerAmounts = timesheetWeekOvertimeAmountComponent.GetWeekOverhoursSchedule(timesheetAmounts);

            // Overhours are stored on the last amounts whose contract is not a civil-law agreement
            // or self-employment. If every contract is of that kind, the very last amounts is
            // used.
            var lastTimesheetAmounts = timesheetAmounts.LastOrDefault(x => !x.Contract.Type.IsCivilLawAgreementOrSelfEmployment()) ?? timesheetAmounts.Last();
            var weekOverhours = timesheetWeekOvertimeAmountComponent.GetWeekOverhours(timesheetAmounts, maxWeekHoursPerAmounts);

            // Zero or negative overhours remove any week-overtime component left from an earlier
            // calculation.
            if (weekOverhours <= TimeSpan.Zero)
            {
                lastTimesheetAmounts.AllAdditionalAmounts.RemoveAmountsForEvent<TimesheetWeekOvertimeAmountComponent>();
                return;
            }

            if (_configuration.RoundAllTimesheetEvents) weekOverhours = weekOverhours.RoundTo(_configuration.CalculationRounding);

            // Duration is assigned, not added, so a repeated call replaces the value.
            lastTimesheetAmounts.AllAdditionalAmounts.GetOrCreateAmountsForEvent(() => new TimesheetWeekOvertimeAmountComponent(lastTimesheetAmounts)).Duration = weekOverhours;
        }

        private void CalculateSundayOrHolidayWork(List<TimesheetAmounts> timesheetAmounts)
        {
            // With this setting on, the method returns before touching anything, so any existing
            // Sunday or holiday component stays as it was.
            if (_configuration.ReduceDubledHolidayAdditionalPayment) return;

            var notReturnedHolidayWorkTimeForTimesheet = GetSundayOrHolidayWorkTimeForTimesheet(timesheetAmounts);

            var lastTimesheetAmounts = timesheetAmounts.Last();
            if (notReturnedHolidayWorkTimeForTimesheet.Count == 0)
            {
                lastTimesheetAmounts.AllAdditionalAmounts.RemoveAmountsForEvent<TimesheetSundayOrHolidayWorkAmountComponent>();
                return;
            }

            // The duration is the sum of all collected cell values; for example, cells of 8h and
            // 4h give 12h.
            lastTimesheetAmounts.AllAdditionalAmounts.GetOrCreateAmountsForEvent(() => new TimesheetSundayOrHolidayWorkAmountComponent(lastTimesheetAmounts)).Duration =
                notReturnedHolidayWorkTimeForTimesheet.Aggregate(TimeSpan.Zero, (current, timesheetCell) => current + timesheetCell.CellValue.Value);
        }

        private void CalculateUnsettledAmountsFromPreviousMonths(List<TimesheetAmounts> timesheetAmounts)
        {
            // Both postponed-overtime components are removed first because the loops below add
            // with +=. Without this, a second call would double the totals.
            var lastTimesheetAmounts = timesheetAmounts.Last();
            lastTimesheetAmounts.AllUnsettledAmountsFromPreviousMonths.RemoveAmountsForEvent<TimesheetAdditionForNotReturnedOvertime50AmountComponent>();
            lastTimesheetAmounts.AllUnsettledAmountsFromPreviousMonths.RemoveAmountsForEvent<TimesheetAdditionForNotReturnedOvertime100AmountComponent>();

            foreach (var amounts in timesheetAmounts)
            {
                var timesheetPart = _timesheet.GetPartForDay(amounts.PeriodStartDate);
                if (timesheetPart == null) continue;

                var overtime50TimesheetChildEvent = timesheetPart.GetEvent<Overtime50TimesheetChildEvent>();
                var overtime100TimesheetChildEvent = timesheetPart.GetEvent<Overtime100TimesheetChildEvent>();

                // Every day of the period is visited, both ends included. A day counts only when
                // its overtime is positive and postponed for that day.
                for (var partStartDate = amounts.PeriodStartDate; partStartDate <= amounts.PeriodEndDate; partStartDate = partStartDate.AddDays(1))
                {
                    var timesheetCell = overtime50TimesheetChildEvent.TimesheetDateToValue[partStartDate];
                    if (timesheetCell.CellValue.Value <= TimeSpan.Zero || !overtime50TimesheetChildEvent.OvertimeDetails.IsOvertimePostponedForDay(timesheetCell.DaySettings.DayDate)) continue;
                    // Entries are keyed by the part's first month day, so postponed overtime from
                    // different months stays in separate components on the last amounts. Each
                    // entry is created with the first amounts that contributes to it.
                    lastTimesheetAmounts.AllUnsettledAmountsFromPreviousMonths
                        .GetOrCreateAmountsForEvent(timesheetPart.MonthFirstDay, () => new TimesheetAdditionForNotReturnedOvertime50AmountComponent(timesheetPart.MonthFirstDay, amounts))
                        .Duration += timesheetCell.CellValue.Value;
                }

                for (var partStartDate = amounts.PeriodStartDate; partStartDate <= amounts.PeriodEndDate; partStartDate = partStartDate.AddDays(1))
                {
                    var timesheetCell = overtime100TimesheetChildEvent.TimesheetDateToValue[partStartDate];
                    if (timesheetCell.CellValue.Value <= TimeSpan.Zero || !overtime100TimesheetChildEvent.OvertimeDetails.IsOvertimePostponedForDay(timesheetCell.DaySettings.DayDate)) continue;
                    // The 100% component also records the contract active on the day that creates
                    // it.
                    lastTimesheetAmounts.AllUnsettledAmountsFromPreviousMonths
                        .GetOrCreateAmountsForEvent(timesheetPart.MonthFirstDay, () => new TimesheetAdditionForNotReturnedOvertime100AmountComponent(timesheetPart.MonthFirstDay, amounts, _contractReader.FindActiveContract(timesheetCell.DaySettings.DayDate)))
                        .Duration += timesheetCell.CellValue.Value;
                }
            }
        }

        /// <summary>
        /// Collects Sunday or holiday work cells that were not returned with time off, across the
        /// part of each amounts. It compares the part's holiday work with its planned scheduled
        /// work.
        /// </summary>
        private List<ITimesheetCell<TimeSpan>> GetSundayOrHolidayWorkTimeForTimesheet(List<TimesheetAmounts> timesheetAmounts)
        {
            var notReturnedHolidayWorkTimeForTimesheet = new List<ITimesheetCell<TimeSpan>>();
            foreach (var amounts in timesheetAmounts)
            {
                var timesheetPart = _timesheet.GetPartForDay(amounts.PeriodStartDate);
                if (timesheetPart == null) continue;

                var plannedScheduledWorkTimeTimesheetEvent = timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>();
                var holidayWorkTimeTimesheetEvent = timesheetPart.GetEvent<HolildayWorkTimeTimesheetEvent>();
                var notReturnedHolidayWorkTime = holidayWorkTimeTimesheetEvent.GetNotReturnedHolidayWorkTime(plannedScheduledWorkTimeTimesheetEvent);

                foreach (var notReturnedHoliday in notReturnedHolidayWorkTime)
                {
                    // Cells outside this amounts' own period are dropped, so each amounts
                    // contributes only days within its period.
                    if (notReturnedHoliday.DaySettings.DayDate < amounts.PeriodStartDate
                        || notReturnedHoliday.DaySettings.DayDate > amounts.PeriodEndDate) continue;

                    notReturnedHolidayWorkTimeForTimesheet.Add(notReturnedHoliday);
                }
            }

            return notReturnedHolidayWorkTimeForTimesheet;
        }
    }
}
