/*
 * For scheduled days, splits activities that cross the day's start or end. The part inside
 * DayStartDate to DayEndDate is marked as not working time, and each part outside it is marked as
 * working time. Days without a start date, or whose origin is FromActivities, are left untouched.
 */
using System;
using System.Linq;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetPrepareWorkingActivitiesForSchedule : TimesheetDayBasedCalculatorBase
    {
        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            // A copy is iterated because inserting pieces changes the day's list during the loop.
            foreach (TimesheetCalculatorDriverActivity activity in dayData.DayActivitiesWithoutRests.ToList())
            {
                AddActivityToWorkingActivity(activity, dayData);
            }
        }

        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            if (!dayData.DayStartDate.HasValue || dayData.DayOrigin == TimesheetDayOrigin.FromActivities)
            {
                return false;
            }

            return true;
        }

        private void AddActivityToWorkingActivity(TimesheetCalculatorDriverActivity activity, TimesheetExtendedDaySettings dayData)
        {
            // Activities wholly inside the scheduled span keep their existing
            // IsWorkingTimeActivity value.
            if (activity.StartTime >= dayData.DayStartDate && activity.EndTime <= dayData.DayEndDate)
            {
                return;
            }

            TimesheetCalculatorDriverActivity workingActivity = activity.Clone();
            activity.IsWorkingTimeActivity = false;
            workingActivity.IsWorkingTimeActivity = true;

            int activityIndex = dayData.DayActivitiesWithoutRests.IndexOf(activity);

            // Example: a day from 08:00 to 16:00 and an activity from 06:00 to 18:00 give 06:00 to
            // 08:00 as working, 08:00 to 16:00 as not working, and 16:00 to 18:00 as working.
            if (workingActivity.StartTime < dayData.DayStartDate && workingActivity.EndTime > dayData.DayEndDate)
            {
                workingActivity.EndTime = dayData.DayStartDate.Value;
                TimesheetCalculatorDriverActivity additionalWorkingActivity = activity.Clone();
                additionalWorkingActivity.StartTime = dayData.DayEndDate.Value;
                additionalWorkingActivity.IsWorkingTimeActivity = true;

                activity.StartTime = dayData.DayStartDate.Value;
                activity.EndTime = dayData.DayEndDate.Value;

                dayData.InsertDayActivity(activityIndex, workingActivity);
                // This uses index + 2 because the insert above moved the original activity to
                // activityIndex + 1.
                dayData.InsertDayActivity(activityIndex + 2, additionalWorkingActivity);
            }
            else if (workingActivity.EndTime > dayData.DayStartDate && workingActivity.StartTime < dayData.DayStartDate)
            {
                activity.StartTime = dayData.DayStartDate.Value;
                workingActivity.EndTime = dayData.DayStartDate.Value;

                dayData.InsertDayActivity(activityIndex, workingActivity);
            }
            else if (workingActivity.EndTime > dayData.DayEndDate && workingActivity.StartTime < dayData.DayEndDate)
            {
                activity.EndTime = dayData.DayEndDate.Value;
                workingActivity.StartTime = dayData.DayEndDate.Value;

                dayData.InsertDayActivity(activityIndex + 1, workingActivity);
            }
            else if (workingActivity.EndTime <= dayData.DayStartDate || workingActivity.StartTime >= dayData.DayEndDate)
            {
                activity.IsWorkingTimeActivity = true;
            }
        }
    }
}
