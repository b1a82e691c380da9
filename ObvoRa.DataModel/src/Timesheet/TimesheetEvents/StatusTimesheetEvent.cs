/*
 * A string-valued timesheet event that holds a status text per day under a localized name.
 */
using System.Linq;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.TimesheetValues;
using ObvoRa.Localization.Properties;
using System;
namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class StatusTimesheetEvent : TimesheetEventBase<string>
    {
        public override string EventName
        {
            get
            {
                return Resources.StatusTimesheetEvent;
            }
        }

        public override ITimesheetCell<string>[] TimesheetToolTipArray
        {
            get
            {
                // Returns one entry per stored cell, in the dictionary's order. Cells whose text
                // is null, empty or whitespace become null, so they show no tooltip.
                return TimesheetDateToValue.Values.Select(x => !string.IsNullOrWhiteSpace(x?.ToString()) ? x : null).ToArray();
            }
        }

        public override TimesheetCell<string> CreateCell(DateTime day)
        {
            var cell = base.CreateCell(day);
            // Each cell created here gets this event as its parent.
            cell.Parent = this;
            return cell;
        }

        public override void ConfirmEvent()
        {            
            // Replaces the base confirmation without calling it. It marks the event prepared and
            // clears the modified flag on every cell, leaving the values unchanged.
            this._isEventPrepered = true;
            foreach (var value in this._timesheetDateToValue.Values)
            {
                value.IsModified = false;
            }
        }
    }
}
