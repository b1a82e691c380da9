/*
 * Builds one shared instance of every timesheet event type and hands them out by type. The
 * constructor fills the table, gives the single StatusTimesheetEvent to the
 * AttributeTimesheetEvent and passes the locator itself to three events. Once the full table
 * exists, it asks each parent event to initialize its children. Callers fetch an instance by exact
 * type, either generically or with a Type, or enumerate all of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet
{
    public class TimesheetEventsLocator : ITimesheetEventsLocator
    {
        /// <summary>
        /// Keyed by concrete event type, with one instance per key, so every caller of the same
        /// locator gets the same event object.
        /// </summary>
        private readonly Dictionary<Type, ITimesheetEvent> _events;

        public TimesheetEventsLocator() 
        {
            // Created before the table so that the same instance is registered under its own type
            // and also handed to the AttributeTimesheetEvent below.
            var status = new StatusTimesheetEvent();
            // A duplicate key here would throw ArgumentException during construction. The
            // collection initializer builds the whole dictionary before assigning it, so events
            // receiving this see a locator whose _events is not yet set.
            _events = new Dictionary<Type, ITimesheetEvent>
            {
                { typeof(PlannedScheduledWorkTimeTimesheetEvent), new PlannedScheduledWorkTimeTimesheetEvent() },
                { typeof(ActualScheduledWorkTimeTimesheetEvent), new ActualScheduledWorkTimeTimesheetEvent() },
                { typeof(StartTimeTimesheetEvent), new StartTimeTimesheetEvent() },
                { typeof(EndTimeTimesheetEvent), new EndTimeTimesheetEvent() },
                { typeof(DrivingTimesheetChildEvent), new DrivingTimesheetChildEvent() },
                { typeof(WorkTimesheetChildEvent), new WorkTimesheetChildEvent() },
                { typeof(ShortBreaksTimesheetChildEvent), new ShortBreaksTimesheetChildEvent() },
                { typeof(WorkTimeReductionChildEvent), new WorkTimeReductionChildEvent() },
                { typeof(Duty50TimesheetEvent), new Duty50TimesheetEvent() },
                { typeof(Duty100TimesheetEvent), new Duty100TimesheetEvent() },
                { typeof(Duty50ToWorkTimeChildEvent), new Duty50ToWorkTimeChildEvent() },
                { typeof(Duty100ToWorkTimeChildEvent), new Duty100ToWorkTimeChildEvent() },
                { typeof(ReturnedDuty100TimesheetEvent), new ReturnedDuty100TimesheetEvent() },
                { typeof(WorkTimeTimesheetEvent), new WorkTimeTimesheetEvent(this) },
                { typeof(UnauthorizedBreaksTimesheetEvent), new UnauthorizedBreaksTimesheetEvent() },
                { typeof(RestsTimesheetEvent), new RestsTimesheetEvent() },
                { typeof(NightWorkTimeEvent), new NightWorkTimeEvent() },
                { typeof(OvertimeTimesheetEvent), new OvertimeTimesheetEvent(this) },
                { typeof(Overtime50TimesheetChildEvent), new Overtime50TimesheetChildEvent() },
                { typeof(Overtime100TimesheetChildEvent), new Overtime100TimesheetChildEvent() },
                { typeof(PersonalScheduleTimesheetEvent), new PersonalScheduleTimesheetEvent() },
                { typeof(HolildayWorkTimeTimesheetEvent), new HolildayWorkTimeTimesheetEvent() },
                { typeof(ReturnedOvertimeTimesheetEvent), new ReturnedOvertimeTimesheetEvent(this) },
                { typeof(ReturnedOvertime100TimesheetEvent), new ReturnedOvertime100TimesheetEvent() },
                { typeof(ReturnedOvertime50TimesheetEvent), new ReturnedOvertime50TimesheetEvent() },
                { typeof(FreeTimeForOvertimeTimesheetEvent), new FreeTimeForOvertimeTimesheetEvent() },
                { typeof(ForeignCountryContainerTimesheetEvent), new ForeignCountryContainerTimesheetEvent() },
                { typeof(AdditionalTimeToWorkTimeChildEvent), new AdditionalTimeToWorkTimeChildEvent() },
                { typeof(CivilLawActualScheduleWorkTimeTimesheetEvent), new CivilLawActualScheduleWorkTimeTimesheetEvent() },
                { typeof(HolidayWeekOverhoursTimesheetEvent), new HolidayWeekOverhoursTimesheetEvent() },
                { typeof(ReturnedWeekOverhoursTimesheetEvent), new ReturnedWeekOverhoursTimesheetEvent() },
                { typeof(WorkOverPlanTimesheetEvent), new WorkOverPlanTimesheetEvent() },
                { typeof(FreeTimeForDutyTimesheetEvent), new FreeTimeForDutyTimesheetEvent() },
                { typeof(StatusTimesheetEvent), status }
            };

            // Added through the indexer after the table exists, so an existing entry for this type
            // would be overwritten rather than throw.
            _events[typeof(AttributeTimesheetEvent)] = new AttributeTimesheetEvent(status);

            // Runs only once _events holds every entry, including the attribute event, so lookups
            // made through this locator during InitChildren can find any registered type.
            foreach (var parentEvent in _events.Values.Where(x => x is TimesheetParentEventBase).Cast<TimesheetParentEventBase>())
            {
                parentEvent.InitChildren();
            }
        }

        /// <summary>
        /// Lookup uses typeof(T) exactly, so a base class or interface such as ITimesheetEvent is
        /// not found. The cast cannot fail because each value is an instance of its key type.
        /// </summary>
        public T GetEvent<T>()
        {
            try
            {
                return (T) _events[typeof(T)];
            }
            catch (KeyNotFoundException)
            {
                // The missing key is rethrown as a plain Exception whose message names the type,
                // so callers cannot catch KeyNotFoundException here.
                throw new Exception("Brak zdarzenia ewidencji podanego typu: " + typeof(T));
            }
        }

        public ITimesheetEvent GetEvent(Type eventType)
        {
            try
            {
                return _events[eventType];
            }
            catch (KeyNotFoundException)
            {
                throw new Exception("Brak zdarzenia ewidencji podanego typu: " + eventType);
            }
        }

        /// <summary>
        /// Returns the dictionary's live value collection, with one instance per registered type
        /// and no guaranteed order.
        /// </summary>
        public IEnumerable<ITimesheetEvent> GetAllRegisteredEvents()
        {
            return _events.Values;
        }
    }
}
