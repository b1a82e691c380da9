/*
 * A TimeSpan child event of the overtime parent that also carries its own OvertimeDetails object.
 * The object is created once in the constructor and never replaced.
 */
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class Overtime100TimesheetChildEvent : TimesheetChildEventBase, IOvertimeDetails
    {
        public Overtime100TimesheetChildEvent()
        {
            OvertimeDetails = new OvertimeDetails();
        }

        public OvertimeDetails OvertimeDetails { get; }

        public override string EventName => Resources.Overtime100TimesheetChildEvent;
    }
}
