/*
 * Models one foreign country's work time on a timesheet as a parent event that owns fourteen
 * per-country sub-events, each built for the same country in the constructor. Callers reach every
 * sub-event through its own property. InitChildren registers only the driving, work, availability
 * and overtime events as children, so only those four follow the parent's confirm and clear calls.
 * SetDefaultValue, by contrast, passes the day settings to all fourteen before handling its own
 * value. The event also keeps a replaceable list of country visits and can find the latest day
 * with recorded work within a date range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class ForeignCountryWorkTimeTimesheetEvent : TimesheetParentEventBase
    {
        /// <summary>
        /// The fourteen sub-event fields below are each created once in the constructor and never
        /// reassigned, so every property call returns the same instance that InitChildren and
        /// SetDefaultValue work on.
        /// </summary>
        private readonly ForeignCountryDrivingTimesheetChildEvent _drivingChildEvent;
        private readonly ForeignCountryWorkTimesheetChildEvent _workChildEvent;
        private readonly ForeignCountryOvertimeTimesheetChildEvent _overhoursChildEvent;
        private readonly ForeignCountryAvailabilityTimesheetChildEvent _availabilityChildEvent;
        private readonly ForeignCountryAdditionForOvertime100TimesheetChildEvent _additionForOvertime100ChildEvent;
        private readonly ForeignCountryAdditionForOvertime50TimesheetChildEvent _additionForOvertime50ChildEvent;
        private readonly ForeignCountryWorkOnHolidayTimesheetChildEvent _workOnHolidayChildEvent;
        private readonly ForeignCountryDuty50TimesheetChildEvent _duty50ChildEvent;
        private readonly ForeignCountryDuty100TimesheetChildEvent _duty100ChildEvent;
        private readonly ForeignCountryNightWorkTimesheetChildEvent _nightWorkTimesheetChildEvent;
        private readonly ForeignCountryMinimalNightWorkTimesheetChildEvent _minimalNightWorkTimesheetChildEvent;
        private readonly MinimalForeignCountryHolidayWorkTimeChildEvent _minimalForeignCountryHolidayWorkTime;
        private readonly ForeignCountryAmplitudeTimesheetEvent _amplitudeEvent;
        private readonly ForeignCountryCalculatedWorkTimeTimesheetEvent _calculatedWorkTimeEvent;
        /// <summary>
        /// Passed to every sub-event and used in EventName, so it must be set for EventName to
        /// produce text.
        /// </summary>
        private readonly Country _foreignCountry;
        /// <summary>
        /// Not readonly because the CountryVisits setter can replace the whole list.
        /// </summary>
        private List<CountryVisit> _countryVisits;
        /// <summary>
        /// Joins the localized work-time label and the country name with " - ", giving for example
        /// "&lt;label&gt; - &lt;country name&gt;".
        /// </summary>
        public override string EventName => Resources.WorkTimeTimesheetEvent + " - " + _foreignCountry.Name;

        /// <summary>
        /// The constructor builds the sub-events but does not call InitChildren, so ChildEvents
        /// stays empty until InitChildren runs.
        /// </summary>
        public ForeignCountryWorkTimeTimesheetEvent(Country foreignCountry)
        {
            _foreignCountry = foreignCountry;
            _drivingChildEvent = new ForeignCountryDrivingTimesheetChildEvent(_foreignCountry);
            _workChildEvent = new ForeignCountryWorkTimesheetChildEvent(_foreignCountry);
            _overhoursChildEvent = new ForeignCountryOvertimeTimesheetChildEvent(_foreignCountry);
            _availabilityChildEvent = new ForeignCountryAvailabilityTimesheetChildEvent(_foreignCountry);
            _additionForOvertime100ChildEvent = new ForeignCountryAdditionForOvertime100TimesheetChildEvent(_foreignCountry);
            _additionForOvertime50ChildEvent = new ForeignCountryAdditionForOvertime50TimesheetChildEvent(_foreignCountry);
            _workOnHolidayChildEvent = new ForeignCountryWorkOnHolidayTimesheetChildEvent(_foreignCountry);
            _duty50ChildEvent = new ForeignCountryDuty50TimesheetChildEvent(_foreignCountry);
            _duty100ChildEvent = new ForeignCountryDuty100TimesheetChildEvent(_foreignCountry);
            _nightWorkTimesheetChildEvent = new ForeignCountryNightWorkTimesheetChildEvent(_foreignCountry);
            _minimalNightWorkTimesheetChildEvent = new ForeignCountryMinimalNightWorkTimesheetChildEvent(_foreignCountry);
            _minimalForeignCountryHolidayWorkTime = new MinimalForeignCountryHolidayWorkTimeChildEvent(_foreignCountry);
            _amplitudeEvent = new ForeignCountryAmplitudeTimesheetEvent(_foreignCountry);
            _calculatedWorkTimeEvent = new ForeignCountryCalculatedWorkTimeTimesheetEvent(_foreignCountry);
            // Starting with an empty list lets callers add visits at once without a null check.
            _countryVisits = new List<CountryVisit>();
        }

        public override Country Country => _foreignCountry;

        /// <summary>
        /// Setting this replaces the list reference, so any caller still holding the old list no
        /// longer sees the event's visits.
        /// </summary>
        public List<CountryVisit> CountryVisits
        {
            get { return _countryVisits; }
            set { _countryVisits = value; }
        }

        /// <summary>
        /// Keeps cells with a value above zero whose day date lies between periodStartDate and
        /// periodEndDate, both ends included, and returns the one with the latest date, or null
        /// when none match. For example, with 2h on the 3rd, 0h on the 5th and 1h on the 7th, a
        /// range from the 1st to the 6th yields the 3rd. The comparison includes the time of day,
        /// so the end date should not carry an earlier time than the cells' dates.
        /// </summary>
        public ITimesheetCell<TimeSpan> GetLastDayWithWork(DateTime periodStartDate, DateTime periodEndDate)
        {
            return
                TimesheetDateToValue.Values.Where(
                    x => x.CellValue.Value > TimeSpan.Zero && x.DaySettings.DayDate >= periodStartDate && x.DaySettings.DayDate <= periodEndDate)
                    .OrderBy(x => x.DaySettings.DayDate).LastOrDefault();

        }

        public ForeignCountryDrivingTimesheetChildEvent DrivingChildEvent
        {
            get { return _drivingChildEvent; }
        }

        public ForeignCountryWorkTimesheetChildEvent WorkChildEvent
        {
            get { return _workChildEvent; }
        }

        public MinimalForeignCountryHolidayWorkTimeChildEvent MinimalHolidayWorkChildEvent
        {
            get { return _minimalForeignCountryHolidayWorkTime; }
        }

        public ForeignCountryAvailabilityTimesheetChildEvent AvailabilityChildEvent
        {
            get { return _availabilityChildEvent; }
        }

        public ForeignCountryOvertimeTimesheetChildEvent OverhoursChildEvent
        {
            get { return _overhoursChildEvent; }
        }

        public ForeignCountryAmplitudeTimesheetEvent AmplitudeEvent
        {
            get { return _amplitudeEvent; }
        }

        public ForeignCountryCalculatedWorkTimeTimesheetEvent CalculatedWorkTimeEvent
        {
            get { return _calculatedWorkTimeEvent; }
        }

        public ForeignCountryAdditionForOvertime100TimesheetChildEvent AdditionForOvertime100ChildEvent
        {
            get { return _additionForOvertime100ChildEvent; }
        }
        public ForeignCountryAdditionForOvertime50TimesheetChildEvent AdditionForOvertime50ChildEvent
        {
            get { return _additionForOvertime50ChildEvent; }
        }
        public ForeignCountryWorkOnHolidayTimesheetChildEvent WorkOnHolidayChildEvent
        {
            get { return _workOnHolidayChildEvent; }
        }
        public ForeignCountryDuty100TimesheetChildEvent Duty100ChildEvent
        {
            get { return _duty100ChildEvent; }
        }
        public ForeignCountryDuty50TimesheetChildEvent Duty50ChildEvent
        {
            get { return _duty50ChildEvent; }
        }

        public ForeignCountryNightWorkTimesheetChildEvent NightWorkTimesheetChildEvent
        {
            get { return _nightWorkTimesheetChildEvent; }
        }

        public ForeignCountryMinimalNightWorkTimesheetChildEvent MinimalNightWorkTimesheetChildEvent
        {
            get { return _minimalNightWorkTimesheetChildEvent; }
        }

        /// <summary>
        /// Sets defaults on all fourteen sub-events, including the amplitude and
        /// calculated-work-time events that InitChildren does not register, and only then on this
        /// event through the base method.
        /// </summary>
        public override void SetDefaultValue(TimesheetDaySettings dayData)
        {
            _drivingChildEvent.SetDefaultValue(dayData);
            _workChildEvent.SetDefaultValue(dayData);
            _overhoursChildEvent.SetDefaultValue(dayData);
            _availabilityChildEvent.SetDefaultValue(dayData);
            _additionForOvertime100ChildEvent.SetDefaultValue(dayData);
            _additionForOvertime50ChildEvent.SetDefaultValue(dayData);
            _workOnHolidayChildEvent.SetDefaultValue(dayData);
            _duty50ChildEvent.SetDefaultValue(dayData);
            _duty100ChildEvent.SetDefaultValue(dayData);
            _nightWorkTimesheetChildEvent.SetDefaultValue(dayData);
            _minimalNightWorkTimesheetChildEvent.SetDefaultValue(dayData);
            _minimalForeignCountryHolidayWorkTime.SetDefaultValue(dayData);
            _amplitudeEvent.SetDefaultValue(dayData);
            _calculatedWorkTimeEvent.SetDefaultValue(dayData);
            base.SetDefaultValue(dayData);
        }

        /// <summary>
        /// Adds exactly four sub-events, in this order, and that order is the order in which
        /// ConfirmEvent, ClearCurrentValues and ClearEvent reach them. AddChild has no duplicate
        /// check, so a second call would register each of the four twice.
        /// </summary>
        public override void InitChildren()
        {
            AddChild(_drivingChildEvent);
            AddChild(_workChildEvent);
            AddChild(_availabilityChildEvent);
            AddChild(_overhoursChildEvent);
        }


        /// <summary>
        /// Holds one stay: entry and leave dates, the country, the target country and the source of
        /// the country change. No check ties LeaveDate to EnterDate.
        /// </summary>
        public class CountryVisit
        {
            public DateTime EnterDate { get; set; }
            public DateTime LeaveDate { get; set; }
            public Country Country { get; set; }
            public Country TargetCountry { get; set; }
            public TripCountryChangeSource Source { get; set; }
        }
    }
}
