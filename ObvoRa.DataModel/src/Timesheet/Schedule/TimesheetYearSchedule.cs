/*
 * Holds a year number, fixed when the object is made, and the list of month schedules that
 * TimesheetScheduleModel fills from January to December, so index Month - 1 is that month.
 */
using System.Collections.Generic;

namespace ObvoRa.DataModel.Timesheet.Schedule
{
    public class TimesheetYearSchedule
    {
        private readonly int _year;

        public TimesheetYearSchedule(int year)
        {
            _year = year;
            this.MonthsSchedule = new List<TimesheetMonthSchedule>();
        }

        public int Year
        {
            get { return _year; }
        }

        public List<TimesheetMonthSchedule> MonthsSchedule { get; set; }
    }
}
