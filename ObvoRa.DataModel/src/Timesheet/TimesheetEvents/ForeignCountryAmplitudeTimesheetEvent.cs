/*
 * A TimeSpan-valued timesheet event tied to one foreign country, which Country returns. EventName
 * appends the country name straight after the resource text with no separator, and it needs the
 * country to be non-null.
 */
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.Localization.Properties;
using System;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class ForeignCountryAmplitudeTimesheetEvent : TimesheetEventBase<TimeSpan>
    {
        private readonly Country _foreignCountry;

        public override string EventName
        {
            get
            {
                return Resources.ForeignCountryAmplitudeTimesheetEvent + this._foreignCountry.Name;
            }
        }

        public ForeignCountryAmplitudeTimesheetEvent(Country foreignCountry)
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
    }
    
}
