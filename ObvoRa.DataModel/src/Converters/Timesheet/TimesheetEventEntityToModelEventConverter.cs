namespace ObvoRa.DataModel.Converters.Timesheet
{
    using ObvoRa.DataModel.Timesheet.Models;
    using System;
    using DataAccess.Entities;
    using Timesheet;
    using ObvoRa.DataModel.Timesheet.Interfaces;
    using Extensions;

    /// <summary>
    /// Klasa konwertera encji POCO na model danego zdarzenia. Używana do konwersji zdarzeń
    /// </summary>
    public class TimesheetEventEntityToModelEventConverter : ITimesheetEventEntityToModelConverter
    {
        /// <summary>
        /// Metoda konwertuje encję POCO do modelu zdarzenia który opowiada tej encji
        /// </summary>
        /// <param name="entity">encja POCO, na podstawie którego zostanie stworzony model</param>
        /// <param name="timesheetPart">część karty czasu pracy w którym znajduje się zdarzenie</param>
        public void ConvertToModel(TimesheetEventEntity entity, TimesheetPartModel timesheetPart)
        {
            // The model type comes from the stored type name. An unresolvable name makes
            // Type.GetType return null.
            var eventModel = timesheetPart.GetEvent(Type.GetType(entity.EventTypeName));
            // Only the cast that matches the event's value type is non-null. The other two calls
            // receive null.
            entity.ConvertToModel(eventModel as ITimesheetEventWithValues<TimeSpan>, timesheetPart);
            entity.ConvertToModel(eventModel as ITimesheetEventWithValues<DateTime>, timesheetPart);
            entity.ConvertToModel(eventModel as ITimesheetEventWithValues<String>, timesheetPart);
        }
    }
}
