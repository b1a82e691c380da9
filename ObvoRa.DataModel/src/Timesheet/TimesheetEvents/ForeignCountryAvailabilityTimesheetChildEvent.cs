/*
 * A child timesheet event tied to one foreign country, which Country returns. EventName puts the
 * country name directly after the resource text with no separator, so a null country makes it
 * throw.
 */
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class ForeignCountryAvailabilityTimesheetChildEvent : TimesheetChildEventBase
    {
        private readonly Country _foreignCountry;

        public override string EventName
        {
            get
            {
                return Resources.ForeignCountryAvailabilityTimesheetChildEvent + this._foreignCountry.Name;
            }
        }

        public ForeignCountryAvailabilityTimesheetChildEvent(Country foreignCountry)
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
