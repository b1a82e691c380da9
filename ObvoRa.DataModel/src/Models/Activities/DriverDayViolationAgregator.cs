/*
 * Turns a set of driver violations into per-day activity records that carry how many violations
 * touch each day. GetDayActivitiesBasedOnViolationModel builds day records covering all violations
 * together, and a second set per violation that is grouped by date into counts. It then copies
 * those counts onto the matching days of the first set. Both sets are cut off at the given
 * endTime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverViolation;

namespace ObvoRa.DataModel.Models.Activities
{
    public class DriverDayViolationAgregator
    {
        public List<DriverDayActivity> GetDayActivitiesBasedOnViolationModel(IList<IDriverViolation> violations, DateTime endTime)
        {
            var dayActivities = new List<DriverDayActivity>();

            // Without this guard, First and Last in the span builder would throw on an empty list.
            if (!violations.Any())
            {
                return dayActivities;
            }

            var daysForAllViolation = CreateDayActivitiesForAllPeriodOfViolation(violations, endTime);
            // Each date key is unique because the counts come from a GroupBy on that date, so
            // ToDictionary cannot hit a duplicate key.
            var daysWithViolationCount = CreateDayActivitiesForEachViolation(violations, endTime).ToDictionary(i => i.ActivityDayLocalTimeDate, i => i.ViolationCount);
            // Days in the span that no violation reaches keep the count they were created with.
            foreach (var d in daysForAllViolation)
            {
                if (daysWithViolationCount.ContainsKey(d.ActivityDayLocalTimeDate))
                {
                    d.ViolationCount = daysWithViolationCount[d.ActivityDayLocalTimeDate];
                }
            }

            return daysForAllViolation;
        }

        private List<DriverDayActivity> CreateDayActivitiesForAllPeriodOfViolation(IList<IDriverViolation> violations, DateTime endTime)
        {
            // The span runs from the earliest start to the latest end, so gaps between violations
            // still get day records.
            var startTime = violations.OrderBy(i => i.ViolationStartTime).First().ViolationStartTime;
            var violation = violations.OrderBy(i => i.ViolationEndTime).Last();
            var violationEndTime = violation.ViolationEndTime;
            if (violationEndTime > endTime)
            {
                violationEndTime = endTime;
            }
            var dayActivities = DayActivityCreator.CreateDayActivitiesInScope<DriverDayActivity>(startTime, violationEndTime);
            return dayActivities;
        }

        private List<DriverDayActivity> CreateDayActivitiesForEachViolation(IList<IDriverViolation> violations, DateTime endTime)
        {
            var dayActivities = new List<DriverDayActivity>();
            foreach (var violation in violations)
            {
                // Example: if violation A yields Mon and Tue and violation B yields Tue, the
                // grouping below gives Tue a count of 2 and Mon a count of 1.
                var violationEndTime = violation.ViolationEndTime < endTime ? violation.ViolationEndTime : endTime;
                var activities = DayActivityCreator.CreateDayActivitiesInScope<DriverDayActivity>(violation.ViolationStartTime, violationEndTime);
                dayActivities.AddRange(activities);
            }

            var groupDays = dayActivities.GroupBy(i => i.ActivityDayLocalTimeDate).Select(i => new DriverDayActivity { ActivityDayLocalTimeDate = i.Key, ViolationCount = i.Count() }).ToList();
            return groupDays;
        }
    }
}
