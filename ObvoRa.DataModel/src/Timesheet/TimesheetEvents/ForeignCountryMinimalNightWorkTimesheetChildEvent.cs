/*
 * A child timesheet event for one foreign country. It uses the same night-work resource text as
 * ForeignCountryNightWorkTimesheetChildEvent, so both show the same name for a given country.
 */
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class ForeignCountryMinimalNightWorkTimesheetChildEvent : TimesheetChildEventBase
    {
        private readonly Country _foreignCountry;

        public override string EventName
        {
            get
            {
                return Resources.NightWorkTimeEvent + " - " + _foreignCountry.Name;
            }
        }

        public ForeignCountryMinimalNightWorkTimesheetChildEvent(Country foreignCountry)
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
        /// Empty override, so changes to this event's cells skip the base class's handling.
        /// </summary>
        protected override void TimesheetCellPropertyChanged(ITimesheetCell<System.TimeSpan> changedCell)
        {
            return;
        }
    }
}
