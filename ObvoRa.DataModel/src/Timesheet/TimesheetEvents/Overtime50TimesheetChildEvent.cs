/*
 * A TimeSpan child event of the overtime parent with its own OvertimeDetails object. The object is
 * set once in the constructor and cannot be replaced afterwards.
 */
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class Overtime50TimesheetChildEvent : TimesheetChildEventBase, IOvertimeDetails
    {
        public Overtime50TimesheetChildEvent()
        {
            OvertimeDetails = new OvertimeDetails();
        }

        public OvertimeDetails OvertimeDetails { get; }

        public override string EventName => Resources.Overtime50TimesheetChildEvent;
    }
}
