/*
 * A child timesheet event whose only override is its display name, read from localized resources.
 */
using ObvoRa.Localization.Properties;
namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class AdditionalTimeToWorkTimeChildEvent : TimesheetChildEventBase
    {
        public override string EventName
        {
            get
            {
                return Resources.AdditionalTimeToWorkTimeChildEvent;
            }
        }
    }
}
