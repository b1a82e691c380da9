/*
 * Callback signature for reporting that one day's settings changed.
 */
namespace ObvoRa.DataModel.Timesheet.Interfaces
{
    public delegate void TimesheetDaySettingsChangedEventHandler(TimesheetDaySettings day);
}
