/*
 * Groups the day schedules of one month with its totals. The month is fixed at construction and
 * has no setter, and DaysSchedule starts as an empty list for callers to fill.
 */
using System;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Timesheet.Schedule
{
    public class TimesheetMonthSchedule : Caliburn.Micro.PropertyChangedBase
    {
        private DateTime _month;

        public TimesheetMonthSchedule(DateTime monthFirstDay)
        {
            _month = monthFirstDay;
            DaysSchedule = new List<TimesheetDaySchedule>();
        }

        public DateTime Month
        {
            get { return _month; }
        }

        public int? TimesheetPartIdForSchedule { get; set; }
        public TimeSpan MonthSchedule { get; set; }
        public TimeSpan MonthCurrentSchedule { get; set; }
        public List<TimesheetDaySchedule> DaysSchedule { get; set; }
    }
}
