/*
 * Whether timesheet days are built without a schedule or with one.
 */
namespace ObvoRa.DataModel.Timesheet.Configuration
{
    public enum TimesheetScheduleMode
    {
        None,
        UseSchedule
    }
}
