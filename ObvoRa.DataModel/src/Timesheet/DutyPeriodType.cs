/*
 * Sources a duty period can be taken from: activities, timesheet or work time.
 */
namespace ObvoRa.DataModel.Timesheet
{
    public enum DutyPeriodType
    {
        FromActivities,
        FromTimesheet50,
        FromTimesheet100,
        FromWorkTime50,
        FromWorkTime100
    }
}
