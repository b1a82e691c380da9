/*
 * Short breaks follow the schedule (0) or the activities (1); both values are set explicitly.
 */
namespace ObvoRa.DataAccess.Entities
{
    public enum ShortBreakMode
    {
        BySchedule=0,
        ByActivities = 1
    }
}
