/*
 * Saves a foreign-country work-time event as one flat list of entities for a single timesheet
 * part. The inherited parent converter first writes the event's own entity and its ChildEvents.
 * Then each named sub-event that holds values is converted through the factory and appended in a
 * fixed order: amplitude, overtime additions 100 and 50, holiday, night, duty 100 and 50,
 * calculated work time. Last, the country visits are attached to the first entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace ObvoRa.DataModel.Converters.Timesheet
{
    using DataAccess.Entities;
    using ObvoRa.DataModel.Timesheet.Interfaces;
    using System.Collections.Generic;
    using ObvoRa.DataModel.Timesheet.TimesheetEvents;

    /// <summary>
    /// Klasa konwertera modelu danego zdarzenia na realizację encji. Używana do zapisu zdarzeń
    /// </summary>
    public class TimesheetForeignCountryEventToEntityConverter : TimesheetParentEventModelToEntityConverter
    {
        /// <summary>
        /// Metoda konwertuje model danego zdarzenia do encji POCO
        /// </summary>
        /// <param name="eventToConvert">encja modelu zdarzenia, na której została stworzona encja POCO</param>
        /// <param name="timesheetPartId">identyfikator części karty czasu pracy do którego należy zdarzenie</param>
        /// <returns>List modeluw danego zdarzenia/ zagnieżdżonych zdarzeń na postawie którego zostanie stworzona encja POCO</returns>
        public override List<TimesheetEventEntity> ConvertToEntity(ITimesheetEvent eventToConvert, int timesheetPartId)
        {
            List<TimesheetEventEntity> listOfEventEntity = base.ConvertToEntity(eventToConvert, timesheetPartId);
            var foreignCountryWorkTimeTimesheetEvent = eventToConvert as ForeignCountryWorkTimeTimesheetEvent;
            // This exception is thrown after the base conversion has already run, when the event
            // is a parent event of another type.
            if (foreignCountryWorkTimeTimesheetEvent == null)
                throw new Exception("Nieprawidłowe użycie konwertera TimesheetForeignCountryEventToEntityConverter");
            // A sub-event is stored only when its TimesheetDateToValue has at least one entry. For
            // example, an amplitude sub-event with no dated values adds no entity at all.
            if (foreignCountryWorkTimeTimesheetEvent.AmplitudeEvent.TimesheetDateToValue.Count > 0)
            {
                // The factory chooses the converter from the sub-event's runtime type, so a
                // sub-event that is itself a parent or container event brings its nested entities
                // into the list too.
                var amplitudeConverter = TimesheetEventModelConverterFactory.GetConverter(foreignCountryWorkTimeTimesheetEvent.AmplitudeEvent);
                listOfEventEntity.AddRange(amplitudeConverter.ConvertToEntity(foreignCountryWorkTimeTimesheetEvent.AmplitudeEvent, timesheetPartId));
            }
            if (foreignCountryWorkTimeTimesheetEvent.AdditionForOvertime100ChildEvent.TimesheetDateToValue.Count > 0)
            {
                var additionForOvertime100ChildEventConverter = TimesheetEventModelConverterFactory.GetConverter(foreignCountryWorkTimeTimesheetEvent.AdditionForOvertime100ChildEvent);
                listOfEventEntity.AddRange(additionForOvertime100ChildEventConverter.ConvertToEntity(foreignCountryWorkTimeTimesheetEvent.AdditionForOvertime100ChildEvent, timesheetPartId));
            }
            if (foreignCountryWorkTimeTimesheetEvent.AdditionForOvertime50ChildEvent.TimesheetDateToValue.Count > 0)
            {
                var additionForOvertime50ChildEventConverter = TimesheetEventModelConverterFactory.GetConverter(foreignCountryWorkTimeTimesheetEvent.AdditionForOvertime50ChildEvent);
                listOfEventEntity.AddRange(additionForOvertime50ChildEventConverter.ConvertToEntity(foreignCountryWorkTimeTimesheetEvent.AdditionForOvertime50ChildEvent, timesheetPartId));
            }
            if (foreignCountryWorkTimeTimesheetEvent.WorkOnHolidayChildEvent.TimesheetDateToValue.Count > 0)
            {
                var workOnHolidayChildEvent = TimesheetEventModelConverterFactory.GetConverter(foreignCountryWorkTimeTimesheetEvent.WorkOnHolidayChildEvent);
                listOfEventEntity.AddRange(workOnHolidayChildEvent.ConvertToEntity(foreignCountryWorkTimeTimesheetEvent.WorkOnHolidayChildEvent, timesheetPartId));
            }
            if (foreignCountryWorkTimeTimesheetEvent.NightWorkTimesheetChildEvent.TimesheetDateToValue.Count > 0)
            {
                var nightWorkTimesheetChildEvent = TimesheetEventModelConverterFactory.GetConverter(foreignCountryWorkTimeTimesheetEvent.NightWorkTimesheetChildEvent);
                listOfEventEntity.AddRange(nightWorkTimesheetChildEvent.ConvertToEntity(foreignCountryWorkTimeTimesheetEvent.NightWorkTimesheetChildEvent, timesheetPartId));
            }
            if (foreignCountryWorkTimeTimesheetEvent.Duty100ChildEvent.TimesheetDateToValue.Count > 0)
            {
                var duty100ChildEvent = TimesheetEventModelConverterFactory.GetConverter(foreignCountryWorkTimeTimesheetEvent.Duty100ChildEvent);
                listOfEventEntity.AddRange(duty100ChildEvent.ConvertToEntity(foreignCountryWorkTimeTimesheetEvent.Duty100ChildEvent, timesheetPartId));
            }
            if (foreignCountryWorkTimeTimesheetEvent.Duty50ChildEvent.TimesheetDateToValue.Count > 0)
            {
                var duty50ChildEvent = TimesheetEventModelConverterFactory.GetConverter(foreignCountryWorkTimeTimesheetEvent.Duty50ChildEvent);
                listOfEventEntity.AddRange(duty50ChildEvent.ConvertToEntity(foreignCountryWorkTimeTimesheetEvent.Duty50ChildEvent, timesheetPartId));
            }
            // Calculated work time follows the same empty check, but each of its entities also
            // gets the sub-event's WorkTimeSource before it is appended.
            if (foreignCountryWorkTimeTimesheetEvent.CalculatedWorkTimeEvent.TimesheetDateToValue.Count > 0)
            {
                var calculatedWorkTimeEvent = TimesheetEventModelConverterFactory.GetConverter(foreignCountryWorkTimeTimesheetEvent.CalculatedWorkTimeEvent).ConvertToEntity(foreignCountryWorkTimeTimesheetEvent.CalculatedWorkTimeEvent, timesheetPartId);
                foreach (var timesheetEventEntity in calculatedWorkTimeEvent)
                    timesheetEventEntity.TimesheeteEventForeignWorkTimeSource = foreignCountryWorkTimeTimesheetEvent.CalculatedWorkTimeEvent.WorkTimeSource;
                listOfEventEntity.AddRange(calculatedWorkTimeEvent);
            }
            // Visits are stored only on the parent entity. Each visit keeps its dates, its Source
            // and the Id of its target country, or null when there is no target. The visit's own
            // Country is not written. On load, the entity-to-model converter takes it from the
            // container item's country and sorts the visits by EnterDate.
            listOfEventEntity.First().CountryVisits = foreignCountryWorkTimeTimesheetEvent.CountryVisits.Select(x => new TimesheetEventCountryVisitEntity()
            {
                EnterDate = x.EnterDate,
                LeaveDate = x.LeaveDate,
                Source = x.Source,
                TargetCountryId = x.TargetCountry?.Id
            }).ToList();

            // The caller receives the parent, its children and then the non-empty sub-events, in
            // that order, all carrying the same timesheetPartId.
            return listOfEventEntity;
        }
    }
}
