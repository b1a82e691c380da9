namespace ObvoRa.DataModel.Converters.Timesheet
{
    using ObvoRa.DataModel.Timesheet.Models;
    using TimesheetEvents = ObvoRa.DataModel.Timesheet.TimesheetEvents;
    using System;
    using DataAccess.Entities;
    using ObvoRa.DataModel.Timesheet;
    using ObvoRa.DataModel.Timesheet.Interfaces;
    using Extensions;

    /// <summary>
    /// Klasa konwertera encji POCO na model danego zdarzenia. Używana do konwersji zdarzeń
    /// </summary>
    public class TimesheetEventEntityToReturnedOvertimeChildEventConverter  : ITimesheetEventEntityToModelConverter
    {
        /// <summary>
        /// Metoda konwertuje encję POCO do modelu zdarzenia który opowiada tej encji
        /// </summary>
        /// <param name="entity">encja POCO, na podstawie którego zostanie stworzony model</param>
        /// <param name="timesheetPart">część karty czasu pracy w którym znajduje się zdarzenie</param>
        public void ConvertToModel(TimesheetEventEntity entity, TimesheetPartModel timesheetPart)
        {
            // The model must carry TimeSpan values. Any other value type throws below instead of
            // loading silently.
            TimesheetEventBase<TimeSpan> eventModel = timesheetPart.GetEvent(Type.GetType(entity.EventTypeName)) as TimesheetEventBase<TimeSpan>; ;
            if (eventModel == null)
                throw new Exception("Nieprawidłowe użycie konwertera TimesheetEventEntityToReturnedOvertimeChildEventConverter");
            entity.ConvertToModel(eventModel , timesheetPart);
            // This fetches the same event a second time. It must also implement
            // IReturnedOvertimeDetails, or the returned-overtime rows would have nowhere to go.
            TimesheetEvents.IReturnedOvertimeDetails returnedOvertimeEvent = timesheetPart.GetEvent(Type.GetType(entity.EventTypeName)) as TimesheetEvents.IReturnedOvertimeDetails;
            if (returnedOvertimeEvent == null)
                throw new Exception("Nieprawidłowe użycie konwertera TimesheetEventEntityToReturnedOvertimeChildEventConverter");
            foreach(var returnedOvertime in entity.ReturnedOvertime)
            {
                // The stored value is read as ticks. For example, 36000000000 ticks is 1 hour.
                returnedOvertimeEvent.ReturnedOvertime.StoreOvertimeReturnDate(returnedOvertime.OvertimeDate, returnedOvertime.ReturnedDate, new TimeSpan(returnedOvertime.ReturnedOvertimeValue), returnedOvertime.IsSetByUser);
            }
        }
    }
}
