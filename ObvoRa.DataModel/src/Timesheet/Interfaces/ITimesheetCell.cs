/*
 * A typed timesheet cell holding a replaceable value plus the value it had before.
 */
using System.Windows;
using System.Windows.Controls;

namespace ObvoRa.DataModel.Timesheet.Interfaces
{
    public interface ITimesheetCell<T> : ITimesheetCellBaseData
    {
        ITimesheetValue<T> CellValue { get; set; }

        T OldValue { get;  }
    }

}
