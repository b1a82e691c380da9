/*
 * A TimeSpan-valued timesheet event whose only override is the display name, read from its own
 * localized resource entry.
 */
using ObvoRa.Localization.Properties;
namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class CivilLawActualScheduleWorkTimeTimesheetEvent : TimesheetEventBase<System.TimeSpan>
    {
        public override string EventName
        {
            get
            {
                return Resources.CivilLawActualScheduleWorkTimeTimesheetEvent;
            }
        }
    }
}
