/*
 * Shows each day's day type as text and keeps it current as the day's settings change.
 * RefreshValue subscribes to the day's DaySettingsChanged event and computes the text from the day
 * settings, not from the value passed in. UpdateValue writes "-" for NoContract or None. Otherwise
 * it writes the day type name, adding "*" for a scheduled W day or "^" for a user-modified free
 * day.
 */
using System;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class AttributeTimesheetEvent : TimesheetEventBase<string>
    {
        private readonly StatusTimesheetEvent _statusEvent;

        public AttributeTimesheetEvent(StatusTimesheetEvent statusEvent)
        {
            _statusEvent = statusEvent;
        }
        public override string EventName => Resources.AttributeTimesheetEvent;

        /// <summary>
        /// Borrows the status event's tooltips, but when they cover fewer entries than this event's
        /// days, a new 31-element array of null cells is returned.
        /// </summary>
        public override ITimesheetCell<string>[] TimesheetToolTipArray => 
            _statusEvent.TimesheetToolTipArray.Length < TimesheetDateToValue.Count 
                ? new TimesheetCell<string>[31] 
                : _statusEvent.TimesheetToolTipArray;

        public override void RefreshValue(TimesheetDaySettings dayData, string newValue)
        {
            dayData.DaySettingsChanged += dayData_PropertyChanged;
            UpdateValue(dayData);
        }

        public override TimesheetCell<string> CreateCell(DateTime day)
        {
            var cell = base.CreateCell(day);
            cell.Parent = this;
            return cell;
        }

        private void UpdateValue(TimesheetDaySettings dayData)
        {
            if (dayData.DayType == DriverDayType.NoContract || dayData.DayType == DriverDayType.None)
            {
                base.RefreshValue(dayData, "-");
            }
            else
            {
                var value = dayData.DayType.ToString();
                // Example: a scheduled W day shows "W*"; "^" applies only when this first case
                // does not.
                if (dayData.DayType == DriverDayType.W && dayData.IsScheduledWorkingDay)
                {
                    value += "*";
                }
                else if (dayData.IsUserModifiedFreeDay)
                {
                    value += "^";
                }

                base.RefreshValue(dayData, value);
            }
        }

        private void dayData_PropertyChanged(TimesheetDaySettings day)
        {
            UpdateValue(day);
        }
    }
}
