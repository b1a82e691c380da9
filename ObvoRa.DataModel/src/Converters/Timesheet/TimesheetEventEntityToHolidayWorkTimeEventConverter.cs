namespace ObvoRa.DataModel.Converters.Timesheet
{
    using Extensions;
    using ObvoRa.DataModel.Timesheet.Models;
    using TimesheetEvents = ObvoRa.DataModel.Timesheet.TimesheetEvents;
    using DataAccess.Entities;
    using Timesheet;
    using ObvoRa.DataModel.Timesheet.Interfaces;

    /// <summary>
    /// Klasa konwertera encji POCO na model danego zdarzenia. Używana do konwersji zdarzeń
    /// </summary>
    public class TimesheetEventEntityToHolidayWorkTimeEventConverter : ITimesheetEventEntityToModelConverter
    {
        /// <summary>
        /// Metoda konwertuje encję POCO do modelu zdarzenia który opowiada tej encji
        /// </summary>
        /// <param name="entity">encja POCO, na podstawie którego zostanie stworzony model</param>
        /// <param name="timesheetPart">część karty czasu pracy w którym znajduje się zdarzenie</param>
        public void ConvertToModel(TimesheetEventEntity entity, TimesheetPartModel timesheetPart)
        {
            // The base values are copied first, and then the free-day links are layered on top.
            var eventModel = timesheetPart.GetEvent<TimesheetEvents.HolildayWorkTimeTimesheetEvent>();
            entity.ConvertToModel(eventModel, timesheetPart);
            // The holiday date is the dictionary key, so if a holiday date appears twice, the last
            // row wins and overwrites the earlier one.
            foreach (var freeDayForHoliday in entity.FreeDaysForHoliday)
            {
                eventModel.HolidayDateToReturnedFreeDayDate[freeDayForHoliday.HolidayDate] = new TimesheetEvents.HolildayWorkTimeTimesheetEvent.ReturnedFreeDay()
                {
                    ReturnedFreeDayDate = freeDayForHoliday.FreeDayDate,
                    HolidayDate = freeDayForHoliday.HolidayDate,
                    IsSetByUser = freeDayForHoliday.IsSetByUser
                };
            }
        }
    }
}
