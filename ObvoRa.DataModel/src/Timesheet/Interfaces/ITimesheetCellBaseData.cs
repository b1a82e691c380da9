/*
 * Untyped data common to timesheet cells: the day settings and a flag marking the cell as
 * modified.
 */
using System.Windows;

namespace ObvoRa.DataModel.Timesheet.Interfaces
{
    public interface ITimesheetCellBaseData
    {
        /// <summary>
        /// Day settings, 
        /// </summary>
        TimesheetDaySettings DaySettings { get; set; }

        bool IsModified { get; set; }
    }

}
