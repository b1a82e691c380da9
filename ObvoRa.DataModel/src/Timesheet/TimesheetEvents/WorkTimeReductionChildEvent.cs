/*
 * A child timesheet event that overrides only its display name, read from localized resources.
 */
using ObvoRa.Localization.Properties;
namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class WorkTimeReductionChildEvent : TimesheetChildEventBase
    {
        public override string EventName
        {
            get
            {
                return Resources.WorkTimeReductionChildEvent;
            }
        }
    }
}
