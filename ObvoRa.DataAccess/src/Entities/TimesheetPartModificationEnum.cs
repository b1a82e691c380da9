/*
 * Which part of a timesheet was modified: None (0), activities, day type or schedule (3). Each
 * label comes from a resource key named through nameof, so a renamed key fails the build.
 */
using ObvoRa.DataAccess.Attributes;
using ObvoRa.Localization.Properties;
namespace ObvoRa.DataAccess.Entities
{
    public enum TimesheetPartModificationEnum
    {
        [LocalizedDescription(nameof(Resources.TimesheetPartModificationEnumNone), typeof(Resources))]
        None,
        [LocalizedDescription(nameof(Resources.TimesheetPartModificationEnumActivities), typeof(Resources))]
        Activities,
        [LocalizedDescription(nameof(Resources.TimesheetPartModificationEnumDayType), typeof(Resources))]
        DayType,
        [LocalizedDescription(nameof(Resources.TimesheetPartModificationEnumSchedule), typeof(Resources))]
        Schedule,
    }
}
