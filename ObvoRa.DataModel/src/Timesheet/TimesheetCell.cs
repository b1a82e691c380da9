/*
 * Wraps one timesheet value and raises TimesheetCellChanged in two cases: when the value object is
 * replaced, and when the held value reports its own change. OldValue is updated before each
 * notification so listeners can compare the old and new values.
 */
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet
{
    public class TimesheetCell<T> : ITimesheetCell<T>, ITimesheetCellBaseData
    {
        public delegate void TimesheetCellChangedEventHandler(ITimesheetCell<T> cell);
        public event TimesheetCellChangedEventHandler TimesheetCellChanged;

        public TimesheetDaySettings DaySettings { get; set; }
        public bool IsModified { get; set; }
        public ITimesheetEventWithValues<T> Parent { get; set; }

        private ITimesheetValue<T> _cellValue;
        public ITimesheetValue<T> CellValue
        {
            get { return _cellValue; }
            set 
            {
                // The old value is read from the outgoing value object, or default(T) when the
                // cell had none yet.
                OldValue = _cellValue != null ? _cellValue.Value : default(T);
                _cellValue = value; 
                // The cell listens to each value object assigned to it, so edits made directly on
                // the value also reach cell listeners.
                _cellValue.ValueChanged += CellValuePropertyChanged;
                NotifyOfCellChanged();
            }
        }

        public T OldValue { get; set; }

        public override string ToString()
        {
            if (CellValue == null)
            {
                // An empty cell is shown as "-" instead of failing on a null value.
                return "-";
            }
            return CellValue.ToString();
        }

        private void NotifyOfCellChanged()
        {
            if (TimesheetCellChanged != null)
            {
                TimesheetCellChanged(this);
            }
        }

        private void CellValuePropertyChanged(ITimesheetValue<T> value)
        {
            // Here the value object itself changed, so the previous value comes from that object's
            // own OldValue, not from the cell.
            OldValue = _cellValue != null ? _cellValue.OldValue : default(T);
            NotifyOfCellChanged();
        }
    }
}
