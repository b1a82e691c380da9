/*
 * A TimeSpan-valued timesheet event tied to one foreign country, which Country returns. It is
 * named with the resource text, a dash and the country name, and it also carries a work-time
 * source tag.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.Localization.Properties;
using System;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    
    public class ForeignCountryCalculatedWorkTimeTimesheetEvent: TimesheetEventBase<TimeSpan>
    {
        private readonly Country _foreignCountry;
 
        public override string EventName
        {
            get
            {
                return Resources.ForeignCountryCalculatedWorkTimeTimesheetEvent + " - " + this._foreignCountry.Name;
            }
        }

        public ForeignCountryCalculatedWorkTimeTimesheetEvent(Country foreignCountry)
        {
            _foreignCountry = foreignCountry;
        }

        public override Country Country
        {
            get
            {
                return _foreignCountry;
            }
        }

        /// <summary>
        /// A settable tag for where this event's work time comes from; the class stores it without
        /// acting on it.
        /// </summary>
        public TimesheeteEventForeignWorkTimeSourceType WorkTimeSource { get; set; }
    }

}
