/*
 * Sums a timesheet part's planned scheduled work time over a date range. Separately it sums the
 * share of that time falling on the leave days selected by the two flags. CalculateReducerRate
 * must run before PlannedHours and HoursToReduce are read, and each call resets both to zero.
 */
using System;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class LeaveReducerRate
    {
        public TimeSpan PlannedHours { get; private set; }
        public TimeSpan HoursToReduce { get; private set; }

        private readonly bool _reduceRateForLeave;
        private readonly bool _reduceRateForNotPaidLeave;

        public LeaveReducerRate(bool reduceRateForLeave, bool reduceRateForNotPaidLeave)
        {
            _reduceRateForLeave = reduceRateForLeave;
            _reduceRateForNotPaidLeave = reduceRateForNotPaidLeave;
        }

        public void CalculateReducerRate(DateTime periodStartDate, DateTime periodEndDate, TimesheetPartModel timesheetPart)
        {
            var plannedScheduleWorkTimeEvent = timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>();

            PlannedHours = TimeSpan.Zero;
            HoursToReduce = TimeSpan.Zero;

            // Every day from periodStartDate to periodEndDate inclusive, at the same time of day
            // as periodStartDate, must be present in TimesheetDateToValue.
            for (var day = periodStartDate; day <= periodEndDate; day = day.AddDays(1))
            {
                DriverDayType dayType = plannedScheduleWorkTimeEvent.TimesheetDateToValue[day].DaySettings.DayType;

                PlannedHours += plannedScheduleWorkTimeEvent.TimesheetDateToValue[day].CellValue.Value;

                if (CheckDayCondition(dayType))
                {
                    HoursToReduce += plannedScheduleWorkTimeEvent.TimesheetDateToValue[day].CellValue.Value;
                }
            }
        }

        private bool CheckDayCondition(DriverDayType dayType)
        {
            // Unpaid leave counts only under its own flag. Paid leave needs _reduceRateForLeave
            // and must not also be unpaid. So with only the leave flag set, an unpaid 8-hour leave
            // day adds nothing to HoursToReduce.
            if (_reduceRateForNotPaidLeave && dayType.IsNotPaidLeaveDayType())
            {
                return true;
            }

            if (_reduceRateForLeave && dayType.IsLeaveDayType() && !dayType.IsNotPaidLeaveDayType())
            {
                return true;
            }

            return false;
        }
    }
}
