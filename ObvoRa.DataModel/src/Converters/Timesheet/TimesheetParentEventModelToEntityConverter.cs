namespace ObvoRa.DataModel.Converters.Timesheet
{
    using DataAccess.Entities;
    using ObvoRa.DataModel.Timesheet.Interfaces;
    using System.Collections.Generic;
    using System;

    /// <summary>
    /// Klasa konwertera modelu danego zdarzenia na realizację encji. Używana do zapisu zdarzeń
    /// </summary>
    public class TimesheetParentEventModelToEntityConverter : TimesheetEventModelToEntityBaseConverter
    {
        /// <summary>
        /// Metoda konwertuje model danego zdarzenia do encji POCO
        /// </summary>
        /// <param name="eventToConvert">encja modelu zdarzenia, na której została stworzona encja POCO</param>
        /// <param name="timesheetPartId">identyfikator części karty czasu pracy do którego należy zdarzenie</param>
        /// <returns>List modeluw danego zdarzenia/ zagnieżdżonych zdarzeń na postawie którego zostanie stworzona encja POCO</returns>
        public override List<TimesheetEventEntity> ConvertToEntity(ITimesheetEvent eventToConvert, int timesheetPartId)
        {
            // The parent entity is added first and its children follow. Callers depend on the
            // parent being at index 0.
            var listOfTimesheetEventEntity = new List<TimesheetEventEntity>();
            var timesheetEvent = eventToConvert as ITimesheetParentEvent<TimeSpan>;
            // This check guards the cast above. Without it, the child loop would throw a null
            // reference instead of a clear error.
            if (!(eventToConvert is ITimesheetParentEvent<TimeSpan>))
                throw new Exception("Nieprawidłowe użycie konwertera TimesheetParentEventModelToEntityConverter");
            var parentTimesheetEventEntity = BaseEventToEntityConverter(eventToConvert, timesheetPartId);
            listOfTimesheetEventEntity.Add(parentTimesheetEventEntity);
            foreach (var childTimesheetEvent in timesheetEvent.ChildEvents)
            {
                // Each child goes through the factory, so a child that is itself a parent event is
                // flattened recursively into the same list.
                var childTimesheetEventConverter = TimesheetEventModelConverterFactory.GetConverter(childTimesheetEvent);
                listOfTimesheetEventEntity.AddRange(childTimesheetEventConverter.ConvertToEntity(childTimesheetEvent, timesheetPartId));
            }
            return listOfTimesheetEventEntity;
        }
    }
}
