namespace ObvoRa.DataModel.Converters.Timesheet
{
    using DataAccess.Entities;
    using ObvoRa.DataModel.Timesheet.Interfaces;
    using System.Collections.Generic;
    using System.Linq;
    using ObvoRa.DataModel.Timesheet.TimesheetEvents;
    using System;

    /// <summary>
    /// Klasa konwertera modelu danego zdarzenia na realizację encji. Używana do zapisu zdarzeń
    /// </summary>
    public class TimesheetHolidayWorkTimeEventModelToEntityConverter : TimesheetEventModelToEntityBaseConverter
    {
        /// <summary>
        /// Metoda konwertuje model danego zdarzenia do encji POCO
        /// </summary>
        /// <param name="eventToConvert">encja modelu zdarzenia, na której została stworzona encja POCO</param>
        /// <param name="timesheetPartId">identyfikator części karty czasu pracy do którego należy zdarzenie</param>
        /// <returns>List modeluw danego zdarzenia/ zagnieżdżonych zdarzeń na postawie którego zostanie stworzona encja POCO</returns>
        public override List<TimesheetEventEntity> ConvertToEntity(ITimesheetEvent eventToConvert, int timesheetPartId)
        {
            // Any other type throws, because the holiday-specific fields below would be missing.
            var holidayWorkTimeTimesheetEvent = eventToConvert as HolildayWorkTimeTimesheetEvent;
            if (holidayWorkTimeTimesheetEvent == null)
                throw new Exception("Nieprawidłowe użycie konwertera TimesheetHolidayWorkTimeEventModelToEntityConverter");
            var timesheetEventEntity = BaseEventToEntityConverter(eventToConvert, timesheetPartId);
            timesheetEventEntity.IsModifiedByPreviousPart = holidayWorkTimeTimesheetEvent.IsModifiedByPreviousPart;
            // One row is written per holiday date. The dictionary key becomes the holiday date,
            // and the mapped value gives the free day.
            timesheetEventEntity.FreeDaysForHoliday = holidayWorkTimeTimesheetEvent.HolidayDateToReturnedFreeDayDate.ToList().ConvertAll(x => new TimesheetEventFreeDaysForHolidayWorkTimeEntity()
            {
                HolidayDate = x.Key,
                FreeDayDate = x.Value.ReturnedFreeDayDate,
                IsSetByUser = x.Value.IsSetByUser
            });

            return new List<TimesheetEventEntity>() { timesheetEventEntity };
        }




    }
}
