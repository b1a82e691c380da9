/*
 * A child timesheet event for one foreign country, which Country returns. EventName is the driving
 * resource text, a dash and the country name, so it needs a non-null country.
 */
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class ForeignCountryDrivingTimesheetChildEvent : TimesheetChildEventBase
    {
        private readonly Country _foreignCountry;

        public override string EventName
        {
            get
            {
                return Resources.DrivingTimesheetChildEvent + " - " + _foreignCountry.Name;
            }
        }
        public ForeignCountryDrivingTimesheetChildEvent(Country foreignCountry)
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
