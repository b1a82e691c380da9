namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// None is 0, the default for a day with no recorded change.
    /// </summary>
    public enum TimesheetDayChange
    {
        None,
        FromCalendar,
        ByUser,
        FromSchedule
    }
}
