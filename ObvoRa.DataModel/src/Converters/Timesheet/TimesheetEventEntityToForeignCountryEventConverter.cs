namespace ObvoRa.DataModel.Converters.Timesheet
{
    using ObvoRa.DataModel.Timesheet.Models;
    using TimesheetEvents = ObvoRa.DataModel.Timesheet.TimesheetEvents;
    using System.Linq;
    using DataAccess.Entities;
    using Timesheet;
    using Extensions;
    
    /// <summary>
    /// Klasa konwertera encji POCO na model danego zdarzenia. Używana do konwersji zdarzeń
    /// </summary>
    public class TimesheetEventEntityToForeignCountryEventConverter : ITimesheetEventEntityToModelConverter
    {
        /// <summary>
        /// Metoda konwertuje encję POCO do modelu zdarzenia który opowiada tej encji
        /// </summary>
        /// <param name="entity">encja POCO, na podstawie którego zostanie stworzony model</param>
        /// <param name="timesheetPart">część karty czasu pracy w którym znajduje się zdarzenie</param>
        public void ConvertToModel(TimesheetEventEntity entity, TimesheetPartModel timesheetPart)
        {
            // The container event collects one per-country item, and the item below is looked up
            // by the entity's country.
            var foreignCountryContainerEvent = timesheetPart.GetEvent<TimesheetEvents.ForeignCountryContainerTimesheetEvent>();
            // Reusing an existing item lets several stored rows for the same country merge into
            // one model instead of creating duplicates.
            var eventForCountryModel = foreignCountryContainerEvent.GetOrCreateItemForCountry(entity.CountryDictionaryEntity.ConvertToCountryObject());
            entity.ConvertToModel(eventForCountryModel, timesheetPart);
            // Visits are sorted by enter date because stored order is not guaranteed. A null visit
            // collection stays null instead of becoming an empty list. Each visit takes its
            // country from the parent item, not from the visit row.
            eventForCountryModel.CountryVisits = entity.CountryVisits?.OrderBy(x=> x.EnterDate).Select(x => new TimesheetEvents.ForeignCountryWorkTimeTimesheetEvent.CountryVisit() { EnterDate = x.EnterDate, LeaveDate = x.LeaveDate, Country = eventForCountryModel.Country , TargetCountry = x.TargetCountryEntity?.ConvertToCountryObject(), Source = x.Source}).ToList();
        }
    }
}
