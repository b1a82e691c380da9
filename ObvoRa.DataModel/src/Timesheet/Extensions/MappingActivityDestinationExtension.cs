/*
 * Resolves a MappingActivityDestination either to the matching event of a timesheet part or to the
 * driver activity type the destination stands for.
 */
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.Extensions
{
    public static class MappingActivityDestinationExtension
    {
        /// <summary>
        /// Only Duty100, Duty50 and UnauthorizedBreaks have an event here, each fetched by type
        /// from the given part. Every other value returns null, so callers must check before use.
        /// </summary>
        public static ITimesheetEvent GetActivityDestinationEvent(this MappingActivityDestination activityDestination,
            TimesheetPartModel timesheetPart)
        {
            switch (activityDestination)
            {
                case MappingActivityDestination.Duty100:
                    return timesheetPart.GetEvent<Duty100TimesheetEvent>();

                case MappingActivityDestination.Duty50:
                    return timesheetPart.GetEvent<Duty50TimesheetEvent>();

                case MappingActivityDestination.UnauthorizedBreaks:
                    return timesheetPart.GetEvent<UnauthorizedBreaksTimesheetEvent>();

                default:
                    return null;
            }
        }

        /// <summary>
        /// Availability and Rest map directly, while every other value, including the three event
        /// destinations above, maps to Work.
        /// </summary>
        public static DriverActivity.ActivityTypes MapToDriverActivity(this MappingActivityDestination activityDestination)
        {
            switch (activityDestination)
            {
                case MappingActivityDestination.Availability:
                    return DriverActivity.ActivityTypes.Availability;

                case MappingActivityDestination.Rest:
                    return DriverActivity.ActivityTypes.Rest;

                default:
                    return DriverActivity.ActivityTypes.Work;
            }
        }
    }
}
