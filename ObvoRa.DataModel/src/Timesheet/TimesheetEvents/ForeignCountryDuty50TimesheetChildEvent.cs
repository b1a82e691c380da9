/*
 * A child timesheet event for one foreign country, which Country returns. Its display name is the
 * Duty50 resource text, a dash and the country name, so EventName throws for a null country.
 */
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.Localization.Properties;
using System;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class ForeignCountryDuty50TimesheetChildEvent : TimesheetChildEventBase
    {
        private readonly Country _foreignCountry;

        public override string EventName
        {
            get
            {
                return Resources.Duty50TimesheetEvent + " - " + _foreignCountry.Name;
            }
        }

        public ForeignCountryDuty50TimesheetChildEvent(Country foreignCountry)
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
        protected override void TimesheetCellPropertyChanged(ITimesheetCell<TimeSpan> changedCell)
        {
            return;
        }
    }
}
