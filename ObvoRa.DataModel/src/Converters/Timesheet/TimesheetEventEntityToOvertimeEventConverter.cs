namespace ObvoRa.DataModel.Converters.Timesheet
{
    using Extensions;
    using ObvoRa.DataModel.Timesheet.Models;
    using TimesheetEvents = ObvoRa.DataModel.Timesheet.TimesheetEvents;
    using DataAccess.Entities;

    /// <summary>
    /// Klasa konwertera encji POCO na model danego zdarzenia. Używana do konwersji zdarzeń
    /// </summary>
    public class TimesheetEventEntityToOvertimeEventConverter : ITimesheetEventEntityToModelConverter
    {
        /// <summary>
        /// Metoda konwertuje encję POCO do modelu zdarzenia który opowiada tej encji
        /// </summary>
        /// <param name="entity">encja POCO, na podstawie którego zostanie stworzony model</param>
        /// <param name="timesheetPart">część karty czasu pracy w którym znajduje się zdarzenie</param>
        public void ConvertToModel(TimesheetEventEntity entity, TimesheetPartModel timesheetPart)
        {
            // Only the base values are copied. Postponed overtime details stored on the entity are
            // not read here.
            var eventModel = timesheetPart.GetEvent<TimesheetEvents.OvertimeTimesheetEvent>();
            entity.ConvertToModel(eventModel, timesheetPart);
        }
    }
}
