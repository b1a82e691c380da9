/*
 * Turns time spans into lists of per-day records, one for each local calendar day a span touches.
 * CreateDayActivitiesInScope does the day expansion. The other two methods choose which spans to
 * expand: either each gap activity on its own, or the whole range from the first to the last
 * record of an ordered list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Models.Activities
{
    public class DayActivityCreator
    {
        /// <summary>
        /// Emits one T for each local day from the start's day up to the end's day, and leaves out
        /// the end's day when the end falls exactly on local midnight. Example: a start of day 1
        /// 10:00 and an end of day 3 00:00 give day 1 and day 2, while an end of day 3 05:00 adds
        /// day 3. Equal midnight bounds give an empty list.
        /// </summary>
        public static List<T> CreateDayActivitiesInScope<T>(DateTime startTime, DateTime endTime) where T : IObjectDayActivity, new()
        {
            var result = new List<T>();

            var periodEndDate = endTime.ConvertToLocalTime().Date;
            var periodStartDate = startTime.ConvertToLocalTime().Date;

            var isPeriodEndAtDayStart = endTime.ConvertToLocalTime() == periodEndDate;

            while (periodStartDate < periodEndDate)
            {
                result.Add(new T { ActivityDayLocalTimeDate = periodStartDate });
                periodStartDate = periodStartDate.AddDays(1).Date;
            }

            if (!isPeriodEndAtDayStart)
            {
                result.Add(new T { ActivityDayLocalTimeDate = periodStartDate });
            }

            return result;
        }

        public static List<T> CreateDayActiviesForAllDiscontinuousActivities<T>(List<DiscontinuousDataActivity> discontinuousActivitiesOrdered) where T : IObjectDayActivity, new()
        {
            var result = new List<T>();
            
            // Days are appended per activity without merging, so two activities on the same day
            // yield two entries.
            foreach (var activity in discontinuousActivitiesOrdered)
            {
                var dayActivities = CreateDayActivitiesInScope<T>(activity.StartTime, activity.EndTime);
                result.AddRange(dayActivities);
            }
            return result;
        }

        public static List<T> CreateDayActiviesForAllPeriodOfTime<T>(IList<DriverActivity> activitiesOrdered) 
            where T : IObjectDayActivity, new()
        {
            if (!activitiesOrdered.Any()) return new List<T>();

            //1. Found start, end date across all items in driver activities list
            var firstRecord = activitiesOrdered.First();
            var lastRecord = activitiesOrdered.Last();

            //orphan activity, marked with EndTime as DateTime.MaxValue or StartTime as DateTime.MinValue.
            if (firstRecord.EndTime == DateTime.MaxValue || lastRecord.StartTime == DateTime.MinValue) return new List<T>();


            //2. Create day activites including all days that start date... end date are covered
            var periodStartDate = firstRecord.StartTime > DateTime.MinValue ? firstRecord.StartTime : firstRecord.EndTime;
            var periodEndDate = lastRecord.EndTime < DateTime.MaxValue ? lastRecord.EndTime : lastRecord.StartTime;

            return CreateDayActivitiesInScope<T>(periodStartDate, periodEndDate);
        }
    }
}
