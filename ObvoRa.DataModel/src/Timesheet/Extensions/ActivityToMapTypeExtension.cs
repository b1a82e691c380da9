/*
 * Translates an ActivityToMapType setting into the recorded driver activity types it covers, and
 * flags the crew variant.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Timesheet.Extensions
{
    public static class ActivityToMapTypeExtension
    {
        /// <summary>
        /// Rest also covers NoData, so spans without data are treated as rest. Any value besides
        /// Rest and Work, AvailabilityInCrew included, yields Availability. A new list is built on
        /// every call.
        /// </summary>
        public static List<DriverActivity.ActivityTypes> ConvertToActivityType(this ActivityToMapType activityToMap)
        {
            switch (activityToMap)
            {
                case ActivityToMapType.Rest:
                    return new List<DriverActivity.ActivityTypes>() { DriverActivity.ActivityTypes.Rest, DriverActivity.ActivityTypes.NoData };

                case ActivityToMapType.Work:
                    return new List<DriverActivity.ActivityTypes>() { DriverActivity.ActivityTypes.Work };

                default:
                    return new List<DriverActivity.ActivityTypes>() { DriverActivity.ActivityTypes.Availability };
            }
        }

        /// <summary>
        /// True only for AvailabilityInCrew, which ConvertToActivityType still maps to plain
        /// Availability.
        /// </summary>
        public static bool IsCrewActivity(this ActivityToMapType activityToMap)
        {
            return activityToMap is ActivityToMapType.AvailabilityInCrew;
        }
    }
}
