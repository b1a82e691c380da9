/*
 * Splits each day's worked time above a planned threshold into two overtime events. The daytime
 * part, taken from the day's and the next day's daytime windows minus holiday hours, goes to the
 * Overtime50 event, and the rest of the overtime goes to the Overtime100 event. BeforeProcessing
 * loads the night-hour and holiday settings into instance fields, ShouldProcessDay filters days,
 * and ProcessDay computes the values. All window helpers read those fields, so InitCalculator must
 * run before any calculation, including direct calls to the public GetDayPartFromOvertime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Holidays;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetOvertimeCalculator : TimesheetDayBasedCalculatorBase
    {
        /// <summary>
        /// This is the lowest threshold allowed: overtime never starts before eight worked hours,
        /// even when the schedule plans fewer.
        /// </summary>
        public static readonly TimeSpan DayOvertimeStartsFrom = new TimeSpan(8, 0, 0);

        /// <summary>
        /// Only whole hours are kept, because InitCalculator reads the Hours component, so 21:30
        /// becomes 21. The daytime window runs from _nightHourEnd to _nightHourStart.
        /// </summary>
        private int _nightHourStart;
        private int _nightHourEnd;
        /// <summary>
        /// The holiday window starts at this offset from midnight and lasts one full day.
        /// </summary>
        private TimeSpan _holidayStartTime;
        private readonly IDriverContractReaderModel _contractReader;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        public TimesheetOvertimeCalculator(IUnitOfWorkFactory unitOfWorkFactory, IDriverContractReaderModel contractReader)
        {
            this._contractReader = contractReader;
            this._unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// A repeated call simply overwrites the fields with the new configuration.
        /// </summary>
        public void InitCalculator(TimesheetConfiguration configuration)
        {
            _nightHourStart = configuration.NightTimeStartHour.Hours;
            _nightHourEnd = configuration.NightTimeEndHour.Hours;
            _holidayStartTime = configuration.HolidayStartTime;
        }

        protected override void BeforeProcessing(TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            InitCalculator(configuration);
        }

        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            if (!dayData.WorkingDayActivities.Any()) return false;

            var activeContract = _contractReader.FindActiveContract(dayData.DayDate);
            // A day is excluded from overtime when it has no active contract or when the contract
            // is a civil law agreement or self-employment.
            if (activeContract == null || activeContract.Type == DriverContractEntity.ContractType.CivilLawAgreement || activeContract.Type.IsCivilLawAgreementOrSelfEmployment()) return false;
            
            return true;
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            CalculateOvertimeForDay(timesheetPart, dayData, configuration);
        }

        protected override void SetDefaultValue(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            var overtime50Event = timesheetPart.GetEvent<Overtime50TimesheetChildEvent>();
            var overtime100Event = timesheetPart.GetEvent<Overtime100TimesheetChildEvent>();

            overtime50Event.RefreshValue(dayData, new TimeSpan(0));
            overtime100Event.RefreshValue(dayData, new TimeSpan(0));
        }

        /// <summary>
        /// Walks the non-personal-schedule activities in their given order and keeps a running
        /// total of worked time. Once the total passes the planned time, only the part of the
        /// current fragment beyond it counts as overtime, and its daytime share is added to
        /// dayTime50. Example with 8h planned and fragments 08:00-14:00 and 15:00-18:00: after the
        /// first fragment the total is 6h, so nothing is counted. After the second it is 9h, and 1h
        /// of overtime gives the interval 17:00-18:00.
        /// </summary>
        private void CalculateOvertimeForDay(TimesheetPartModel timesheetPart, TimesheetExtendedDaySettings dayData, TimesheetConfiguration configuration)
        {
            var overtime50Event = timesheetPart.GetEvent<Overtime50TimesheetChildEvent>();
            var overtime100Event = timesheetPart.GetEvent<Overtime100TimesheetChildEvent>();

            // The planned time is read directly by date, so a cell with a value is expected for
            // every processed day.
            var plannedWorkTimeFromSchedule = timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>().TimesheetDateToValue[dayData.DayDate].CellValue.Value;
            if (plannedWorkTimeFromSchedule < DayOvertimeStartsFrom)
                plannedWorkTimeFromSchedule = DayOvertimeStartsFrom;


            var dayTime = new TimeSpan(0);
            var dayTime50 = new TimeSpan(0);

            var activeContract = _contractReader.FindActiveContract(dayData.DayDate);

            foreach (var activeFragment in dayData.WorkingDayActivities.Where(x => !x.IsPersonalScheduleActivity))
            {
                dayTime += activeFragment.Duration;
                var overtime = dayTime - plannedWorkTimeFromSchedule;
                if (overtime <= TimeSpan.Zero) continue;

                // If the overtime is at least the fragment's length, the whole fragment counts.
                // Otherwise only its last stretch of that length, ending at EndTime, counts.
                var overhoursStartTime = overtime < activeFragment.Duration ? activeFragment.EndTime - overtime : activeFragment.StartTime;
                var overhoursEndTime = activeFragment.EndTime;

                dayTime50 += GetDayPartFromOvertime(dayData.DayDate, overhoursStartTime, overhoursEndTime, activeContract);
            }

            // The total is rounded before the threshold check, so an excess that rounds away
            // returns early and leaves both events unchanged for the day.
            dayTime = dayTime.RoundTo(configuration.CalculationRounding);
            if (dayTime - plannedWorkTimeFromSchedule <= TimeSpan.Zero) return;

            dayTime50 = dayTime50.RoundTo(configuration.CalculationRounding);
            overtime50Event.RefreshValue(dayData, dayTime50);

            // Example: a total of 9h30 with 8h planned and 1h of daytime overtime gives 0h30 here.
            // The clamp covers a separately rounded daytime part that exceeds the overtime.
            var dayTime100 = dayTime - plannedWorkTimeFromSchedule - dayTime50;
            if (dayTime100 < TimeSpan.Zero) dayTime100 = TimeSpan.Zero;

            overtime100Event.RefreshValue(dayData, dayTime100);
        }

        /// <summary>
        /// Calculates day hours from overtime period.
        /// </summary>
        /// <param name="dayDate">Date.</param>
        /// <param name="overhoursStartTime">Overtime start time.</param>
        /// <param name="overhoursEndTime">Overtime end time.</param>
        /// <param name="activeContract">Driver active contract.</param>
        /// <returns>Computed day hours.</returns>
        public TimeSpan GetDayPartFromOvertime(DateTime dayDate, DateTime overhoursStartTime, DateTime overhoursEndTime, DriverContract activeContract)
        {
            // Such contracts get no daytime part, so all of their overtime lands in Overtime100. A
            // null contract gets the normal split.
            if (activeContract != null && activeContract.OvertimeAlwaysAs100)
                return new TimeSpan(0);

            return CalculateRegularDayHours(dayDate, overhoursStartTime, overhoursEndTime);
        }

        /// <summary>
        /// Clips the interval to the daytime windows of dayDate and of the next day and sums the
        /// clipped lengths. It then subtracts, for each clipped piece, the hours that fall inside a
        /// holiday window starting on either date. Example with a 06:00-22:00 window: 20:00-23:00
        /// gives 2h from the first day and nothing from the second. The result is floored at zero.
        /// </summary>
        private TimeSpan CalculateRegularDayHours(DateTime dayDate, DateTime startTime, DateTime endTime)
        {
            var dayOvertimePeriods = new List<DayOvertimePeriod>();
            var dayOvertimePeriodFromFirstDay = GetDayTimeFromFirstDay(dayDate, startTime, endTime);
            var dayOvertimePeriodFromSecondDay = GetDayTimeFromSecondDay(dayDate, startTime, endTime);

            if (dayOvertimePeriodFromFirstDay != null)
                dayOvertimePeriods.Add(dayOvertimePeriodFromFirstDay);

            if (dayOvertimePeriodFromSecondDay != null)
                dayOvertimePeriods.Add(dayOvertimePeriodFromSecondDay);

            var result = dayOvertimePeriods.Aggregate(new TimeSpan(0), (sum, current) => current.Duration + sum);

            foreach (var overtimePeriod in dayOvertimePeriods)
            {
                result -= CalculateHolidayDuration(dayDate, overtimePeriod.StartTime, overtimePeriod.EndTime);
                result -= CalculateHolidayDuration(dayDate.AddDays(1), overtimePeriod.StartTime, overtimePeriod.EndTime);
            }

            return result > TimeSpan.Zero ? result : new TimeSpan();
        }

        private TimeSpan CalculateHolidayDuration(DateTime dayDate, DateTime startTime, DateTime endTime)
        {
            var holidayChecker = HolidayChecker.GetInstance(_unitOfWorkFactory);
            if (!holidayChecker.IsHoliday(dayDate))
                return new TimeSpan(0);

            // The holiday window runs from dayDate plus the offset to the same offset on the next
            // day.
            var holidayStartTimeUtc = dayDate.ConvertToUniversalTime().Add(_holidayStartTime);
            var holidayEndTimeUtc = dayDate.AddDays(1).ConvertToUniversalTime().Add(_holidayStartTime);

            // Wrapping the interval in a work activity lets the shared Contains and TrimToSection
            // helpers test it and clip it to the holiday window.
            var workingTime = new TimesheetCalculatorDriverActivity(DataModel.Containers.DriverActivity.DriverActivity.ActivityTypes.Work, startTime, endTime);
            
            if (!TimesheetCalculatorDriverActivity.Contains(workingTime.StartTime, workingTime.EndTime, holidayStartTimeUtc, holidayEndTimeUtc)) return new TimeSpan();
                
            workingTime.TrimToSection(holidayStartTimeUtc, holidayEndTimeUtc);

            return workingTime.Duration > TimeSpan.Zero ? workingTime.Duration : new TimeSpan();
        }

        /// <summary>
        /// The window bounds are built from the configured hours on dayDate and then converted with
        /// ConvertToUniversalTime. The method returns null when the interval lies wholly before or
        /// wholly after the window, and clips it otherwise. With a 06:00-22:00 window, 05:00-07:00
        /// becomes 06:00-07:00, and 22:30-23:00 gives null.
        /// </summary>
        private DayOvertimePeriod GetDayTimeFromFirstDay(DateTime dayDate, DateTime startTime, DateTime endTime)
        {
            var daytimeFromFrstDayTmpStart = new DateTime(dayDate.Year, dayDate.Month, dayDate.Day, this._nightHourEnd, 0, 0);
            var daytimeFromFrstDayStart = daytimeFromFrstDayTmpStart.ConvertToUniversalTime();

            var daytimeFromFrstDayTmpEnd = new DateTime(dayDate.Year, dayDate.Month, dayDate.Day, this._nightHourStart, 0, 0);
            var daytimeFromFrstDayEnd = daytimeFromFrstDayTmpEnd.ConvertToUniversalTime();

            if (startTime <= daytimeFromFrstDayStart && endTime <= daytimeFromFrstDayStart)
                return null;

            if (startTime >= daytimeFromFrstDayEnd && endTime >= daytimeFromFrstDayEnd)
                return null;

            if (startTime < daytimeFromFrstDayStart)
                startTime = daytimeFromFrstDayStart;

            if (endTime > daytimeFromFrstDayEnd)
                endTime = daytimeFromFrstDayEnd;

            return new DayOvertimePeriod(startTime, endTime);
        }

        /// <summary>
        /// Uses the same clipping against the next day's window, so an overtime interval running
        /// past midnight keeps its daytime hours on the following date.
        /// </summary>
        private DayOvertimePeriod GetDayTimeFromSecondDay(DateTime dayDate, DateTime startTime, DateTime endTime)
        {
            var daynightTimeFrom = new DateTime(dayDate.Year, dayDate.Month, dayDate.Day, this._nightHourEnd, 0, 0);
            var daynightTimeFromSecondDayUtc = daynightTimeFrom.AddDays(1).ConvertToUniversalTime();

            var daynightTimeTo = new DateTime(dayDate.Year, dayDate.Month, dayDate.Day, this._nightHourStart, 0, 0);
            var daynightTimeToSecondDayUtc = daynightTimeTo.AddDays(1).ConvertToUniversalTime();

            if (startTime <= daynightTimeFromSecondDayUtc && endTime <= daynightTimeFromSecondDayUtc)
                return null;

            if (startTime >= daynightTimeToSecondDayUtc && endTime >= daynightTimeToSecondDayUtc)
                return null;

            if (startTime < daynightTimeFromSecondDayUtc)
                startTime = daynightTimeFromSecondDayUtc;

            if (endTime > daynightTimeToSecondDayUtc)
                endTime = daynightTimeToSecondDayUtc;

            return new DayOvertimePeriod(startTime, endTime);
        }

        /// <summary>
        /// Duration is computed on each read, so changing either end changes it.
        /// </summary>
        private class DayOvertimePeriod
        {
            public DayOvertimePeriod(DateTime startTime, DateTime endTime)
            {
                StartTime = startTime;
                EndTime = endTime;
            }

            public DateTime StartTime { get; set; }
            public DateTime EndTime { get; set; }
            public TimeSpan Duration { get { return EndTime - StartTime; } }
        }
    }
}
