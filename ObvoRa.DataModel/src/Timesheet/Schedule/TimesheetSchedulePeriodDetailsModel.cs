/*
 * Splits a calendar year into settlement periods and totals the planned and current working hours
 * of each. TimesheetSchedulePeriodDetails is one bindable row: the period's first and last day,
 * both totals, the current total per month, and a row height scaled by the months that fall in the
 * shown year. TimesheetSchedulePeriodDetailsModel builds the rows from a year schedule. It takes
 * months inside that year from the schedule and computes months in neighbouring years through its
 * own schedule model and working hours calculator.
 */
using Caliburn.Micro;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Models.Timesheet;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Timesheet.Schedule
{
    public class TimesheetSchedulePeriodDetails : PropertyChangedBase
    {
        private DateTime _periodFirstDay;
        private DateTime _periodLastDay;
        private TimeSpan _periodSchedule;
        private TimeSpan _currentPeriodSchedule;
        private int _periodMonthsInCurrentYear;
        private double _defaultRowHeight;

        /// <summary>
        /// Keyed by the month dates visited when the period was built, each holding that month's
        /// current scheduled time.
        /// </summary>
        public readonly Dictionary<DateTime, TimeSpan> ScheduleInMonths;

        public DateTime PeriodFirstDay
        {
            get { return _periodFirstDay; }
            set
            {
                _periodFirstDay = value;
                NotifyOfPropertyChange(() => PeriodFirstDay);
            }
        }

        public DateTime PeriodLastDay
        {
            get { return _periodLastDay; }
            set
            {
                _periodLastDay = value;
                NotifyOfPropertyChange(() => PeriodLastDay);
            }
        }
        public TimeSpan PeriodSchedule
        {
            get { return _periodSchedule; }
            set
            {
                _periodSchedule = value;
                NotifyOfPropertyChange(() => PeriodSchedule);
            }
        }
        public TimeSpan CurrentPeriodSchedule
        {
            get { return _currentPeriodSchedule; }
            set
            {
                _currentPeriodSchedule = value;
                NotifyOfPropertyChange(() => CurrentPeriodSchedule);
            }
        }

        public int PeriodMonthsInCurrentYear
        {
            get { return _periodMonthsInCurrentYear; }
            set
            {
                _periodMonthsInCurrentYear = value;
                NotifyOfPropertyChange(() => PeriodMonthsInCurrentYear);
            }
        }

        /// <summary>
        /// Grows with the number of months in the shown year; for example, a default of 30 and
        /// three months give 90.
        /// </summary>
        public double RowHeight => _defaultRowHeight * PeriodMonthsInCurrentYear;

        public double DefaultRowHeight
        {
            get { return _defaultRowHeight; }
            set
            {
                _defaultRowHeight = value;
                NotifyOfPropertyChange(() => DefaultRowHeight);
                // RowHeight depends on this value, so its change is raised as well.
                NotifyOfPropertyChange(() => RowHeight);
            }
        }

        public TimesheetSchedulePeriodDetails()
        {
            ScheduleInMonths = new Dictionary<DateTime, TimeSpan>();
        }
    }

    public class TimesheetSchedulePeriodDetailsModel
    {
        private readonly TimesheetSettlementPeriodConfigurationModel _periodConfigurationModel;

        private readonly TimesheetScheduleModel _scheduleModel;
        private readonly TimesheetWorkingHours _workingHoursCalculator;

        public TimesheetSchedulePeriodDetailsModel(Containers.Driver.Driver driver, IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator)
        {
            this._periodConfigurationModel = new TimesheetSettlementPeriodConfigurationModel(unitOfWorkFactory);
            // Refreshed at once so that GetPeriodSchedulesForYear can read the settlement
            // configuration.
            this._periodConfigurationModel.RefreshModel();

            this._scheduleModel = new TimesheetScheduleModel(driver, modelCreator, unitOfWorkFactory);

            var timesheetConfigModel = modelCreator.Create<TimesheetDriverConfigurationModel>();
            timesheetConfigModel.RefreshModel();

            var driverReaderModel = modelCreator.Create<DriverContractReaderModel, Containers.Driver.Driver>(driver);
            _workingHoursCalculator = new TimesheetWorkingHours(driverReaderModel, unitOfWorkFactory, timesheetConfigModel.Configuration);
        }

        /// <summary>
        /// Expects year.MonthsSchedule to hold January to December at index Month - 1 with the
        /// month totals filled, as GetCurrentScheduleForYear returns it. The loop visits month
        /// starts from 1 January to 1 December and produces one row per period.
        /// </summary>
        public List<TimesheetSchedulePeriodDetails> GetPeriodSchedulesForYear(TimesheetYearSchedule year)
        {
            var result = new List<TimesheetSchedulePeriodDetails>();

            var firstDay = new DateTime(year.Year, 1, 1);
            while (firstDay <= new DateTime(year.Year, 12, 1))
            {
                // Months before the configured first settlement day belong to no period, so each
                // becomes its own one-month row built from the year's totals.
                if (firstDay < _periodConfigurationModel.SettlementPeriodConfiguration.SettlementFirstDay)
                {
                    var nonConfigurationPeriod = new TimesheetSchedulePeriodDetails()
                    {
                        PeriodFirstDay = firstDay,
                        PeriodLastDay = firstDay.ToMonthLastDay(),
                        PeriodMonthsInCurrentYear = 1,
                        CurrentPeriodSchedule = year.MonthsSchedule[firstDay.Month - 1].MonthCurrentSchedule,
                        PeriodSchedule = year.MonthsSchedule[firstDay.Month - 1].MonthSchedule,
                    };
                    nonConfigurationPeriod.ScheduleInMonths[firstDay] = year.MonthsSchedule[firstDay.Month - 1].MonthCurrentSchedule;

                    result.Add(nonConfigurationPeriod);
                    firstDay = firstDay.AddMonths(1);
                    continue;
                }

                // This is the configured period that contains this month; its start can fall in
                // the previous year and its end in the next.
                var configurationPeriod = _periodConfigurationModel.SettlementPeriodConfiguration.GetPeriodConfigurationForDate(firstDay);
                var periodSchedule = new TimesheetSchedulePeriodDetails()
                {
                    PeriodFirstDay = configurationPeriod.PeriodStartDate,
                    PeriodLastDay = configurationPeriod.PeriodEndDate.ToMonthLastDay(),
                };

                // Walks months from the period start while before its last day; a period of 1
                // January to 31 March gives 1 January, 1 February and 1 March.
                // PeriodMonthsInCurrentYear counts only months in the shown year, so a November to
                // January period shown for January's year counts 1.
                for (var month = periodSchedule.PeriodFirstDay; month < periodSchedule.PeriodLastDay; month = month.AddMonths(1))
                {
                    var monthSchedule = GetCurrentScheduleForDate(month, year);
                    periodSchedule.CurrentPeriodSchedule += monthSchedule;
                    periodSchedule.PeriodSchedule += GetScheduleForDate(month, year);
                    periodSchedule.ScheduleInMonths[month] = monthSchedule;

                    if (month.Year == year.Year)
                        periodSchedule.PeriodMonthsInCurrentYear++;
                }

                result.Add(periodSchedule);
                // The next start is the first day of the month after the period, which ends the
                // loop once a period reaches into the following year.
                firstDay = periodSchedule.PeriodLastDay.AddMonths(1).ToMonthFirstDay();
            }

            return result;
        }

        /// <summary>
        /// Gets planned hours from the calculator for months outside the year, and otherwise uses
        /// the year's stored month total.
        /// </summary>
        private TimeSpan GetScheduleForDate(DateTime date, TimesheetYearSchedule year)
        {
            if (date.Year != year.Year)
            {
                return this._workingHoursCalculator.GetWorkingHours(date);
            }
            return year.MonthsSchedule[date.Month - 1].MonthSchedule;
        }

        /// <summary>
        /// Gets current hours: outside the year the whole month schedule is built again with
        /// noTypeAsDefault false, and inside it the year's day times are summed; in both cases
        /// missing times count as zero.
        /// </summary>
        private TimeSpan GetCurrentScheduleForDate(DateTime date, TimesheetYearSchedule year)
        {
            if (date.Year != year.Year)
            {
                return this._scheduleModel.GetCurrentScheduleForMonth(date.Month, date.Year, noTypeAsDefault:false).DaysSchedule.Aggregate(new TimeSpan(),
                    (sum, day) => sum + (day.DayScheduleTime ?? new TimeSpan()));
            }

            return year.MonthsSchedule[date.Month - 1].DaysSchedule.Aggregate(new TimeSpan(),
                (sum, day) => sum + (day.DayScheduleTime ?? new TimeSpan()));
        }
    }
}
