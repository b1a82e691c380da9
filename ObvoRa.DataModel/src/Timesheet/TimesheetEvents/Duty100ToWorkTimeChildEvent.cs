/*
 * A child timesheet event that overrides only its display name, taken from localized resources.
 */
using ObvoRa.Localization.Properties;
namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class Duty100ToWorkTimeChildEvent : TimesheetChildEventBase
    {
        public override string EventName
        {
            get
            {
                return Resources.Duty100ToWorkTimeChildEvent;
            }
        }
    }
}
