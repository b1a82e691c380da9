/*
 * Collects the timesheet part's duty periods from each day's non-rest activities that were settled
 * by one of four duty events. BeforeProcessing puts a new empty list on the part, so a run never
 * keeps periods from an earlier run. ProcessDay appends each day's periods in activity order, and
 * GetDutyType labels each one by its settling event.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetDutyPeriodsCalculator : TimesheetDayBasedCalculatorBase
    {
        protected override void BeforeProcessing(TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            timesheetPart.DutyPeriods = new List<DutyPeriod>();
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            // A day with no activity list adds nothing.
            if (dayData.DayActivitiesWithoutRests == null) return;
            var dutyPeriods = new List<DutyPeriod>();
            foreach (var activity in dayData.DayActivitiesWithoutRests)
            {
                if (activity.SettledByEventType == typeof(Duty50TimesheetEvent) ||
                    activity.SettledByEventType == typeof(Duty100TimesheetEvent) ||
                    activity.SettledByEventType == typeof(Duty50ToWorkTimeChildEvent) ||
                    activity.SettledByEventType == typeof(Duty100ToWorkTimeChildEvent))
                {
                    // Crew is set only for availability activities whose own Crew flag is true;
                    // all other activities get false.
                    dutyPeriods.Add(new DutyPeriod()
                    {
                        DutyStartTime = activity.StartTime,
                        DutyEndTime = activity.EndTime,
                        Crew = activity.Type == DriverActivity.ActivityTypes.Availability && activity.Crew,
                        Type = GetDutyType(activity)
                    });
                }
            }
            timesheetPart.DutyPeriods.AddRange(dutyPeriods);
        }

        /// <summary>
        /// Availability is tested first, so an availability activity settled by any duty event is
        /// labelled FromActivities. Otherwise the settling event picks the type, and any other
        /// event also falls back to FromActivities.
        /// </summary>
        private DutyPeriodType GetDutyType(TimesheetCalculatorDriverActivity activity)
        {
            if (activity.Type == DriverActivity.ActivityTypes.Availability)
                return DutyPeriodType.FromActivities;
            if (activity.SettledByEventType == typeof(Duty50TimesheetEvent))
                return DutyPeriodType.FromTimesheet50;
            if (activity.SettledByEventType == typeof(Duty100TimesheetEvent))
                return DutyPeriodType.FromTimesheet100;
            if (activity.SettledByEventType == typeof(Duty50ToWorkTimeChildEvent))
                return DutyPeriodType.FromWorkTime50;
            if (activity.SettledByEventType == typeof(Duty100ToWorkTimeChildEvent))
                return DutyPeriodType.FromWorkTime100;
            return DutyPeriodType.FromActivities;
        }
    }
}
