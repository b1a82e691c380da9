/*
 * A child timesheet event for one foreign country, named with its resource text, a dash and the
 * country name. Cell changes skip the base handling because the override is empty.
 */
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.Localization.Properties;
using System;
namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class MinimalForeignCountryHolidayWorkTimeChildEvent : TimesheetChildEventBase
    {
        /// <summary>
        /// This constructor leaves the country null: Country then returns null, and EventName
        /// throws NullReferenceException when it reads Name.
        /// </summary>
        public MinimalForeignCountryHolidayWorkTimeChildEvent()
        {

        }
        private readonly Country _foreignCountry;

        public override string EventName
        {
            get
            {
                return Resources.MinimalForeignCountryHolidayWorkTime + " - " + _foreignCountry.Name;
            }
        }

        public MinimalForeignCountryHolidayWorkTimeChildEvent(Country foreignCountry)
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

        protected override void TimesheetCellPropertyChanged(ITimesheetCell<System.TimeSpan> changedCell)
        {
            return;
        }
    }
}
