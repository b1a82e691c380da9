/*
 * A TimeSpan-valued timesheet event with a localized name that also exposes overtime details. The
 * constructor creates them, so the get-only property is never null and cannot be replaced.
 */
using System;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class Duty100TimesheetEvent : TimesheetEventBase<TimeSpan>, IOvertimeDetails
    {
        public Duty100TimesheetEvent()
        {
            this.OvertimeDetails = new OvertimeDetails();
        }

        public OvertimeDetails OvertimeDetails { get;}

        public override string EventName
        {
            get
            {
               return Resources.Duty100TimesheetEvent;
            }
        }
    }
}
