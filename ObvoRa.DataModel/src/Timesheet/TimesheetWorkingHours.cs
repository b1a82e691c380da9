/*
 * Computes planned working time and working-day counts for one driver from the contract active on
 * each date and the configured free-day calendar. A day under a contract that is neither a
 * civil-law agreement nor self-employment counts 8 hours scaled by the contract's work-time
 * fraction. Free days count nothing unless a day type overrides this. Range methods walk every
 * calendar day inclusively, sum the per-day hours, truncate to whole minutes and apply the
 * configured planned-hours rounding. Day counts and the leave check combine the calendar with
 * per-day settings keyed by date, so each date may appear only once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Holidays;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet
{
    public class TimesheetWorkingHours
    {
        public const double StandardDayWorkingHours = 8;

        private readonly IDriverContractReaderModel _contractReader;

        private readonly FreeDaysChecker _freeDaysChecker;

        private readonly TimesheetConfiguration _timesheetConfiguration;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        public TimesheetWorkingHours(IDriverContractReaderModel contractReader, IUnitOfWorkFactory unitOfWorkFactory, TimesheetConfiguration timesheetConfiguration)
        {
            _contractReader = contractReader;
            _freeDaysChecker = new FreeDaysChecker(timesheetConfiguration);
            _timesheetConfiguration = timesheetConfiguration;
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// Unlike the range methods, this ignores the free-day calendar, and it keeps only hours
        /// and minutes. Example: a work time of 0.5 gives 4:00 and 0.75 gives 6:00.
        /// </summary>
        public TimeSpan GetDayWorkingHours(DateTime day)
        {
            DriverContract activeContract = _contractReader.FindActiveContract(day);
            if (activeContract == null || activeContract.Type.IsCivilLawAgreementOrSelfEmployment())
                return TimeSpan.Zero;

            TimeSpan workingHours = TimeSpan.FromHours(StandardDayWorkingHours * activeContract.WorkTime.ToDouble());
            return new TimeSpan(workingHours.Hours, workingHours.Minutes, 0);
        }

        public TimeSpan GetWorkingHours(DateTime dayInMonth)
        {
            var firstDayInMonth = new DateTime(dayInMonth.Year, dayInMonth.Month, 1);
            var lastDayInMonth = new DateTime(dayInMonth.Year, dayInMonth.Month, DateTime.DaysInMonth(dayInMonth.Year, dayInMonth.Month));

            return GetWorkingHours(firstDayInMonth, lastDayInMonth);
        }

        /// <summary>
        /// Dates are matched against daysToSkip by exact DateTime equality, so entries must carry
        /// the same time of day as periodStartDay. Example: 21 non-free weekdays under a full-time
        /// contract sum to 168 hours, which becomes 7 days 0:00 before rounding.
        /// </summary>
        public TimeSpan GetWorkingHours(DateTime periodStartDay, DateTime periodEndDate, HashSet<DateTime> daysToSkip = null)
        {
            double workingHours = 0;

            for (DateTime timesheetDate = periodStartDay; timesheetDate <= periodEndDate; timesheetDate = timesheetDate.AddDays(1))
            {
                if (daysToSkip != null && daysToSkip.Contains(timesheetDate))
                    continue;

                workingHours += GetWorkingHoursForCurrentDay(timesheetDate);
            }

            workingHours = workingHours < 0 ? 0 : workingHours;

            TimeSpan value = TimeSpan.FromHours(workingHours);
            // The Days component is kept so totals over 24 hours survive, while seconds and
            // smaller units are dropped before rounding.
            return new TimeSpan(value.Days, value.Hours, value.Minutes, 0).RoundTo(_timesheetConfiguration.PlannedHoursRounding);
        }

        /// <summary>
        /// Counts non-free calendar days whose setting is missing or is not a free-day-reducing
        /// type, without consulting contracts. A null list counts every non-free day, and two
        /// entries for one date make ToDictionary throw.
        /// </summary>
        public int GetWorkingDays(DateTime periodStartDay, DateTime periodEndDay, List<TimesheetExtendedDaySettings> daysSettings)
        {
            Dictionary<DateTime, TimesheetExtendedDaySettings> days = new Dictionary<DateTime, TimesheetExtendedDaySettings>();
            if (daysSettings != null)
                days = daysSettings.ToDictionary(x => x.DayDate);

            int days100Percent = 0;
            for (DateTime timesheetDate = periodStartDay; timesheetDate <= periodEndDay; timesheetDate = timesheetDate.AddDays(1))
            {
                if (!_freeDaysChecker.IsFreeDay(timesheetDate))
                    if (!days.ContainsKey(timesheetDate) || !days[timesheetDate].DayType.IsFreeDayReducingScheduleDayType())
                        days100Percent++;
            }

            return days100Percent >= 0 ? days100Percent : 0;
        }

        /// <summary>
        /// Only relevant days are checked: non-free days under a civil-law or self-employment
        /// contract, or days whose planned scheduled work time is above zero. A relevant day fails
        /// only if its setting is not excused. Sick or paid leave passes when the matching
        /// reduction applies, free-day-reducing types pass, and unpaid leave passes when included
        /// or reduced. Relevant days without a setting, and all other days, never fail.
        /// </summary>
        public bool IsAllWorkingDaysWithLeavesOrSickLeaves(DateTime periodStartDay, DateTime periodEndDay, TimesheetPartModel timesheetPart, bool includeNotPaidLeaves, IDriverRatesReductionOptions reductionOptions)
        {
            var days = timesheetPart.TimesheetPartDays;
            var wtEvent = timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>();

            // With null options every reduction applies, and the configuration flag forces the
            // unpaid-leave reduction on whatever the options say.
            var reduceForSickLeave = reductionOptions?.ReduceRatesForSickLeave ?? true;
            var reduceForLeave = reductionOptions?.ReduceRatesForLeave ?? true;
            var reduceForNotPaid = (reductionOptions?.ReduceRatesForNotPaidLeave ?? true) || _timesheetConfiguration.NotPaidLeaveAlywasReducePayment;

            Dictionary<DateTime, TimesheetExtendedDaySettings> allDays = days.ToDictionary(x => x.DayDate);
            for (DateTime timesheetDate = periodStartDay; timesheetDate <= periodEndDay; timesheetDate = timesheetDate.AddDays(1))
            {
                var activeContract = _contractReader.FindActiveContract(timesheetDate);
                // A date with no contract that is both a holiday and an additional weekly free day
                // is skipped before any other check.
                if (activeContract == null && HolidayChecker.GetInstance(_unitOfWorkFactory).IsHoliday(timesheetDate) && _freeDaysChecker.IsWeekAdditionalFreeDay(timesheetDate))
                    continue;

                if ((!_freeDaysChecker.IsFreeDay(timesheetDate) && activeContract != null && activeContract.Type.IsCivilLawAgreementOrSelfEmployment()) ||
                    (wtEvent.TimesheetDateToValue.ContainsKey(timesheetDate) && wtEvent.TimesheetDateToValue[timesheetDate].CellValue.Value > TimeSpan.Zero))
                {
                    if (allDays.ContainsKey(timesheetDate))
                    {
                        if (allDays[timesheetDate].DayType.IsSickDayType() && reduceForSickLeave) continue;
                        if (allDays[timesheetDate].DayType.IsPaidLeaveDayType() && reduceForLeave) continue;
                        if (!allDays[timesheetDate].DayType.IsFreeDayReducingScheduleDayType())
                        {
                            if (allDays[timesheetDate].DayType.IsNotPaidLeaveDayType() && (includeNotPaidLeaves || reduceForNotPaid)) continue;
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Unlike GetWorkingDays, daysSettings must not be null, and contracts matter. Each date
        /// with no contract that is both a holiday and an additional weekly free day subtracts one.
        /// Other non-free days count when they are unset, a working day type or a day with returned
        /// overhours.
        /// </summary>
        public int GetWorkingDaysWithWorkingDayTypes(DateTime periodStartDay, DateTime periodEndDay, List<TimesheetExtendedDaySettings> daysSettings)
        {
            Dictionary<DateTime, TimesheetExtendedDaySettings> days = daysSettings.ToDictionary(x => x.DayDate);
            int days100Percent = 0;

            for (DateTime timesheetDate = periodStartDay; timesheetDate <= periodEndDay; timesheetDate = timesheetDate.AddDays(1))
            {
                var activeContract = _contractReader.FindActiveContract(timesheetDate);
                if (activeContract == null && HolidayChecker.GetInstance(_unitOfWorkFactory).IsHoliday(timesheetDate) && _freeDaysChecker.IsWeekAdditionalFreeDay(timesheetDate))
                {
                    days100Percent -= 1;
                    continue;
                }

                if (!_freeDaysChecker.IsFreeDay(timesheetDate))
                {
                    if (!days.ContainsKey(timesheetDate) || days[timesheetDate].DayType.IsWorkingDayType() || days[timesheetDate].DayType.IsDayWithReturnedOverhours())
                        days100Percent++;
                }
            }

            // The clamp matters here because subtractions can outnumber counted days. Example: two
            // subtracted dates and one counted day give -1, which is returned as 0.
            return days100Percent >= 0 ? days100Percent : 0;
        }

        /// <summary>
        /// Sums only the listed days, not a date range, and applies each day's type. Totals are
        /// clamped, truncated and rounded as in the range overload.
        /// </summary>
        public TimeSpan GetWorkingHours(IList<TimesheetExtendedDaySettings> daysData)
        {
            double workingHours = daysData.Sum(day => this.GetWorkingHoursForCurrentDay(day));
            workingHours = workingHours < 0 ? 0 : workingHours;

            TimeSpan workTime = TimeSpan.FromHours(workingHours);
            return new TimeSpan(workTime.Days, workTime.Hours, workTime.Minutes, 0).RoundTo(_timesheetConfiguration.PlannedHoursRounding);
        }

        /// <summary>
        /// A W day type gives zero even on a working day, and a P day type gives full contract
        /// hours even on a free day. Other types follow the calendar.
        /// </summary>
        private double GetWorkingHoursForCurrentDay(TimesheetExtendedDaySettings day)
        {
            DriverContract activeContract = _contractReader.FindActiveContract(day.DayDate);
            if (activeContract == null || activeContract.Type.IsCivilLawAgreementOrSelfEmployment() ||
                day.DayType == DriverDayType.W)
                return 0;

            if (!_freeDaysChecker.IsFreeDay(day.DayDate) || day.DayType == DriverDayType.P)
                return StandardDayWorkingHours*activeContract.WorkTime.ToDouble();

            return 0;
        }

        /// <summary>
        /// Calendar-only variant used by the range overload: free days and days without a
        /// qualifying contract give zero.
        /// </summary>
        private double GetWorkingHoursForCurrentDay(DateTime currentDay)
        {
            DriverContract activeContract = _contractReader.FindActiveContract(currentDay);
            if (activeContract == null || activeContract.Type.IsCivilLawAgreementOrSelfEmployment())
                return 0;

            if (!_freeDaysChecker.IsFreeDay(currentDay))
                return StandardDayWorkingHours*activeContract.WorkTime.ToDouble();

            return 0;
        }
    }
}
