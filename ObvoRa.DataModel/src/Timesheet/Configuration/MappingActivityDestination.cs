/*
 * Target timesheet categories that an activity can be mapped into.
 */
namespace ObvoRa.DataModel.Timesheet.Configuration
{
    public enum MappingActivityDestination
    {
        Driving,
        Availability,
        UnauthorizedBreaks,
        Duty50,
        Duty100,
        Rest
    }
}
