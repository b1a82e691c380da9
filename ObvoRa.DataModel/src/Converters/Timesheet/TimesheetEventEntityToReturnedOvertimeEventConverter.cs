namespace ObvoRa.DataModel.Converters.Timesheet
{
    using Extensions;
    using ObvoRa.DataModel.Timesheet.Models;
    using TimesheetEvents = ObvoRa.DataModel.Timesheet.TimesheetEvents;
    using DataAccess.Entities;
    
    /// <summary>
    /// Klasa konwertera encji POCO na model danego zdarzenia. Używana do konwersji zdarzeń
    /// </summary>
    public class TimesheetEventEntityToReturnedOvertimeEventConverter : ITimesheetEventEntityToModelConverter
    {
        /// <summary>
        /// Metoda konwertuje encję POCO do modelu zdarzenia który opowiada tej encji
        /// </summary>
        /// <param name="entity">encja POCO, na podstawie którego zostanie stworzony model</param>
        /// <param name="timesheetPart">część karty czasu pracy w którym znajduje się zdarzenie</param>
        public void ConvertToModel(TimesheetEventEntity entity, TimesheetPartModel timesheetPart)
        {
            // No returned-overtime detail rows are read here. Only the base values are copied.
            var returnedOvertimeEvent = timesheetPart.GetEvent<TimesheetEvents.ReturnedOvertimeTimesheetEvent>();
            entity.ConvertToModel(returnedOvertimeEvent, timesheetPart);
        }
    }
}
