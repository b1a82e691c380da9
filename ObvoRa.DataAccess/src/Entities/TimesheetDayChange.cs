/*
 * Sources of a timesheet day change; None is 0, and Auto (8) and Automatic (9) are distinct
 * values.
 */
namespace ObvoRa.DataAccess.Entities
{
    public enum TimesheetDayChange
    {
        None,
        FromCalendar,
        ByUser,
        FromSchedule,
        Template_changed,
        WholeMonthChanged,
        RolledOver,
        Other,
        Auto,
        Automatic,
        Trainin,
        Collection
    }
}
