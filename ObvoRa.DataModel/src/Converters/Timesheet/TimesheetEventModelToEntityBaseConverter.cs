namespace ObvoRa.DataModel.Converters.Timesheet
{
    using DataAccess.Entities;
    using ObvoRa.DataModel.Timesheet.Interfaces;
    using Extensions;
    using System.Collections.Generic;
    using System;

    /// <summary>
    /// Klasa konwertera modelu danego zdarzenia na realizację encji. Używana do zapisu zdarzeń
    /// </summary>
    public class TimesheetEventModelToEntityBaseConverter :ITimesheetEventModelToEntityConverter
    {
        /// <summary>
        /// Virtual metoda która konwertuje model danego zdarzenia do encji POCO
        /// </summary>
        /// <param name="eventToConvert">encja modelu zdarzenia, na której została stworzona encja POCO</param>
        /// <param name="timesheetPartId">identyfikator części karty czasu pracy do którego należy zdarzenie</param>
        /// <returns>List modeluw danego zdarzenia/ zagnieżdżonych zdarzeń na postawie którego zostanie stworzona encja POCO</returns>
        /// <exception cref="NotSupportedException">Metoda jest niedostepna w bazowej klasie</exception>
        public virtual List<TimesheetEventEntity> ConvertToEntity(ITimesheetEvent eventToConvert, int timesheetPartId)
        {
            // Derived converters must override this method. The base type only supplies the shared
            // entity builder.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Metoda konwertuje model danego zdarzenia do encji POCO
        /// </summary>
        /// <param name="eventToConvert">encja modelu zdarzenia, na której została stworzona encja POCO</param>
        /// <param name="timesheetPartId">identyfikator części karty czasu pracy do którego należy zdarzenie</param>
        /// <returns>Encja POCO na podstawie modelu zdarzenia</returns>
        protected TimesheetEventEntity BaseEventToEntityConverter(ITimesheetEvent eventToConvert, int timesheetPartId)
        {
            // The full runtime type name is stored so that loading can resolve it with
            // Type.GetType. Renaming or moving an event class breaks loading of rows already
            // saved.
            var timesheetEventEntity = new TimesheetEventEntity()
            {
                EventTypeName = eventToConvert.GetType().ToString(),
                TimesheetPartEntityId = timesheetPartId,
                TimesheetPartEntity = null,
                PersonalScheduleModeForEventTurnOn = null,
                CountryDictionaryEntityId = eventToConvert.Country?.Id,
                IsParentEvent = eventToConvert.IsParentEvent
            };

            // The entity is passed in so that the value rows can reference their owner.
            timesheetEventEntity.Values = eventToConvert.ConvertToValuesEntity(timesheetEventEntity);
            return timesheetEventEntity;
        }
    }
}
