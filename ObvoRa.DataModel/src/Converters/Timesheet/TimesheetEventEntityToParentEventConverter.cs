namespace ObvoRa.DataModel.Converters.Timesheet
{
    using ObvoRa.DataModel.Timesheet.Models;
    using TimesheetEvents = ObvoRa.DataModel.Timesheet.TimesheetEvents;
    using System;
    using DataAccess.Entities;
    using Timesheet;
    using Extensions;

    /// <summary>
    /// Klasa konwertera encji POCO na model danego zdarzenia. Używana do konwersji zdarzeń
    /// </summary>
    public class TimesheetEventEntityToParentEventConverter : ITimesheetEventEntityToModelConverter
    {
        /// <summary>
        /// Metoda konwertuje encję POCO do modelu zdarzenia który opowiada tej encji
        /// </summary>
        /// <param name="entity">encja POCO, na podstawie którego zostanie stworzony model</param>
        /// <param name="timesheetPart">część karty czasu pracy w którym znajduje się zdarzenie</param>
        public void ConvertToModel(TimesheetEventEntity entity, TimesheetPartModel timesheetPart)
        {
            // Resolving the type by its stored name lets any parent event subclass share this
            // converter.
            var eventModel = timesheetPart.GetEvent(Type.GetType(entity.EventTypeName)) as TimesheetEvents.TimesheetParentEventBase;
            // This is a non-parent type, or a name that cannot be resolved.
            if (eventModel == null)
                throw new Exception("Podano nieprawidłowy typ zdarzenia ewidencji");
            // Only the parent's own values are loaded here. Child rows are stored as separate
            // entities and are converted on their own.
            entity.ConvertToModel(eventModel, timesheetPart);
        }
    }
}
