/*
 * A TimeSpan event for the personal schedule. While PersonalScheduleTurnOn is false,
 * GetAllRelatedEvents returns a new empty list; otherwise it returns the base result.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class PersonalScheduleTimesheetEvent : TimesheetEventBase<TimeSpan>
    {
        public bool PersonalScheduleTurnOn { get; set; }

        public override string EventName => Resources.PersonalScheduleTimesheetEvent;

        public override List<ITimesheetEvent> GetAllRelatedEvents()
        {
            return PersonalScheduleTurnOn ? base.GetAllRelatedEvents() : new List<ITimesheetEvent>();
        }
    }
}
