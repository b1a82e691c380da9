/*
 * A DateTime event holding each day's end time. GetValueForDay returns null for a null day or for
 * an unset cell holding DateTime.MinValue, and otherwise returns the stored time.
 */
using System;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class EndTimeTimesheetEvent : TimesheetEventBase<DateTime>
    {
        public override string EventName => Resources.EndTimeTimesheetEvent;

        public DateTime? GetValueForDay(TimesheetDaySettings day)
        {
            if (day == null || TimesheetDateToValue[day.DayDate].CellValue.Value == DateTime.MinValue)
            {
                return null;
            }
            return TimesheetDateToValue[day.DayDate].CellValue.Value;
        }
    }
}
