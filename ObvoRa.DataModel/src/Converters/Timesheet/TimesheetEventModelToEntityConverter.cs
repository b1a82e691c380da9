using System.Collections.Generic;

namespace ObvoRa.DataModel.Converters.Timesheet
{
    using DataAccess.Entities;
    using Extensions;
    using ObvoRa.DataModel.Timesheet.Interfaces;
    using System.Collections.Generic;
    using ObvoRa.DataModel.Timesheet.TimesheetEvents;

    /// <summary>
    /// Klasa konwertera modelu danego zdarzenia na realizację encji. Używana do zapisu zdarzeń
    /// </summary>
    public class TimesheetEventModelToEntityConverter : TimesheetEventModelToEntityBaseConverter
    {
        /// <summary>
        /// Metoda konwertuje model danego zdarzenia do encji POCO
        /// </summary>
        /// <param name="eventToConvert">encja modelu zdarzenia, na której została stworzona encja POCO</param>
        /// <param name="timesheetPartId">identyfikator części karty czasu pracy do którego należy zdarzenie</param>
        /// <returns>List modeluw danego zdarzenia/ zagnieżdżonych zdarzeń na postawie którego zostanie stworzona encja POCO</returns>
        public override List<TimesheetEventEntity> ConvertToEntity(ITimesheetEvent eventToConvert, int timesheetPartId)
        {
            // Overtime and returned-overtime details are added on top of the base entity. An event
            // may implement both interfaces, and then it gets both sets.
            var timesheetEventEntity = BaseEventToEntityConverter(eventToConvert, timesheetPartId);
            if (eventToConvert is IReturnedOvertimeDetails)
            {
                var overtimeDetails = (eventToConvert as IReturnedOvertimeDetails);
                // Each detail becomes one row, and the loading side rebuilds them through
                // StoreOvertimeReturnDate.
                timesheetEventEntity.ReturnedOvertime = overtimeDetails.ReturnedOvertime.GetReturnedOvertimeDetails().ConvertAll(x => x.ConvertToEntity());
                timesheetEventEntity.IsModifiedByPreviousPart = overtimeDetails.IsModifiedByPreviousPart;

            }
            if (eventToConvert is IOvertimeDetails)
            {
                var overtimeDetails = (eventToConvert as IOvertimeDetails);
                // Only the date and the user flag are kept for each postponed overtime day.
                timesheetEventEntity.PostponedOvertime = overtimeDetails.OvertimeDetails.GetPostponedOvertimeDetails().ConvertAll(x=> new TimesheetEventPostponedOvertimeEntity() { OvertimeDate = x.OvertimeDay, IsSetByUser = x.IsSetByUser });

            }
            // A single entity is returned, wrapped in a list to match the contract for parent
            // events.
            return new List<TimesheetEventEntity>() { timesheetEventEntity };
        }
    }
}
