/*
 * Base for TimeSpan child events that report each cell change to their parent. After the base
 * handling, a non-null cell whose value differs from its old value sends the difference to Parent.
 * For example, a change from 2:00 to 3:30 passes +1:30; with no parent, nothing is sent.
 */
using System;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public abstract class TimesheetChildEventBase : TimesheetEventBase<TimeSpan>, ITimesheetChildEvent<TimeSpan>
    {
        public ITimesheetParentEvent<TimeSpan> Parent { get; set; }

        protected override void TimesheetCellPropertyChanged(ITimesheetCell<TimeSpan> changedCell)
        {
            base.TimesheetCellPropertyChanged(changedCell);
            if (changedCell == null) return;

            if (Parent == null || changedCell.CellValue.Value == changedCell.OldValue) return;
            Parent.RefreshAfterChildChanged(changedCell.DaySettings, changedCell.CellValue.Value - changedCell.OldValue);
        }
    }
}
