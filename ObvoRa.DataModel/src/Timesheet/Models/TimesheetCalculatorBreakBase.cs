/*
 * Cuts this span's interval out of a driver activity and returns what is left: nothing, the
 * activity itself, or one or two clones with shifted bounds.
 */
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Timesheet.Models
{
    public class TimesheetCalculatorBreakBase : BaseEvent
    {
        public List<TimesheetCalculatorDriverActivity> RemoveBreakPartFromActivity(
            TimesheetCalculatorDriverActivity activity)
        {
            if (StartTime <= activity.StartTime && EndTime >= activity.EndTime)
            {
                // Break covers the whole activity, so nothing remains.
                return new List<TimesheetCalculatorDriverActivity>();
            }

            // Touching counts as no overlap, so a break ending exactly at the activity start
            // leaves it whole.
            if ((StartTime < activity.StartTime && EndTime <= activity.StartTime) ||
                (StartTime >= activity.EndTime && EndTime > activity.EndTime))
            {
                // Returns the same instance, not a clone.
                return new List<TimesheetCalculatorDriverActivity> {activity};
            }

            // Strictly inside: activity 08:00 to 12:00 and break 10:00 to 10:30 give 08:00 to
            // 10:00 and 10:30 to 12:00.
            if (StartTime > activity.StartTime && EndTime < activity.EndTime)
            {
                TimesheetCalculatorDriverActivity firstCopy = activity.Clone();
                firstCopy.EndTime = StartTime;

                TimesheetCalculatorDriverActivity secondCopy = activity.Clone();
                secondCopy.StartTime = EndTime;

                return new List<TimesheetCalculatorDriverActivity> {firstCopy, secondCopy};
            }

            // Break overlaps the activity's start, so the remainder starts at the break end.
            if (StartTime <= activity.StartTime)
            {
                TimesheetCalculatorDriverActivity copy = activity.Clone();
                copy.StartTime = EndTime;
                return new List<TimesheetCalculatorDriverActivity> {copy};
            }

            // Remaining case: the break overlaps the activity's end, so the remainder ends at the
            // break start.
            TimesheetCalculatorDriverActivity copy2 = activity.Clone();
            copy2.EndTime = StartTime;
            return new List<TimesheetCalculatorDriverActivity> {copy2};
        }

        public override EventType EventType
        {
            get { return EventType.TimesheetCalculatorBreakBase; }
        }
    }
}
