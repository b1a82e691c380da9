/*
 * Whether a timesheet day was derived from a schedule or from activities.
 */
namespace ObvoRa.DataModel.Timesheet
{
    public enum TimesheetDayOrigin
    {
        FromSchedule,
        FromActivities
    }
}
