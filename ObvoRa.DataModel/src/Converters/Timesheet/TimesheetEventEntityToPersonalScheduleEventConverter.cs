namespace ObvoRa.DataModel.Converters.Timesheet
{
    using ObvoRa.DataModel.Timesheet.Models;
    using TimesheetEvents = ObvoRa.DataModel.Timesheet.TimesheetEvents;
    using DataAccess.Entities;
    using Timesheet;
    using Extensions;

    /// <summary>
    /// Klasa konwertera encji POCO na model danego zdarzenia. Używana do konwersji zdarzeń
    /// </summary>
    public class TimesheetEventEntityToPersonalScheduleEventConverter : ITimesheetEventEntityToModelConverter
    {
        /// <summary>
        /// Metoda konwertuje encję POCO do modelu zdarzenia który opowiada tej encji
        /// </summary>
        /// <param name="entity">encja POCO, na podstawie którego zostanie stworzony model</param>
        /// <param name="timesheetPart">część karty czasu pracy w którym znajduje się zdarzenie</param>
        public void ConvertToModel(TimesheetEventEntity entity, TimesheetPartModel timesheetPart)
        {
            var eventModel = timesheetPart.GetEvent<TimesheetEvents.PersonalScheduleTimesheetEvent>();
            entity.ConvertToModel(eventModel, timesheetPart);

            // A null flag in storage reads as switched off. On save, the base converter always
            // writes null, and only the personal-schedule converter can set it.
            eventModel.PersonalScheduleTurnOn = entity.PersonalScheduleModeForEventTurnOn.HasValue ? entity.PersonalScheduleModeForEventTurnOn.Value : false;
        }
    }
}
