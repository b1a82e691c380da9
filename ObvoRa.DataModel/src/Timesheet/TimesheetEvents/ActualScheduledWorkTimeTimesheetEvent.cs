/*
 * A TimeSpan-valued timesheet event that adds nothing to its base except a display name taken from
 * localized resources.
 */
using ObvoRa.Localization.Properties;
namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class ActualScheduledWorkTimeTimesheetEvent : TimesheetEventBase<System.TimeSpan>
    {
        public override string EventName
        {
            get
            {
                return Resources.ActualScheduledWorkTimeTimesheetEvent;
            }
        }
    }
}
