/*
 * Restores an overtime-style child event from its entity. The target model event is located in the
 * part by resolving EventTypeName to a Type, the entity's common fields are copied into it, and
 * each postponed-overtime record is then replayed into the event's OvertimeDetails.
 */
using System;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Timesheet;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Converters.Timesheet
{
    public class TimesheetEventEntityToOvertimeChildEventConverter : ITimesheetEventEntityToModelConverter
    {
        public void ConvertToModel(TimesheetEventEntity entity, TimesheetPartModel timesheetPart)
        {
            // Type.GetType returns null for a name it cannot resolve. The located event must also
            // be a TimesheetEventBase<TimeSpan>, or the as-cast gives null and the exception below
            // is thrown.
            var model = timesheetPart.GetEvent(Type.GetType(entity.EventTypeName)) as TimesheetEventBase<TimeSpan>;
            if (model == null)
            {
                throw new Exception("Nieprawidłowe użycie konwertera TimesheetEventEntityToOvertimeChildEventConverter");
            }

            entity.ConvertToModel(model, timesheetPart);

            // The same event is looked up again, this time as IOvertimeDetails. If it lacks that
            // interface, the exception is thrown after the common fields have already been copied.
            var overtimeEvent = timesheetPart.GetEvent(Type.GetType(entity.EventTypeName)) as IOvertimeDetails;
            if (overtimeEvent == null)
            {
                throw new Exception("Nieprawidłowe użycie konwertera TimesheetEventEntityToOvertimeChildEventConverter");
            }

            // Each stored postponement is applied in the order of entity.PostponedOvertime,
            // passing its date and whether the user set it.
            foreach (var postponedOvertime in entity.PostponedOvertime)
            {
                overtimeEvent.OvertimeDetails.SetPostponeOvertimeForDate(postponedOvertime.OvertimeDate,
                    postponedOvertime.IsSetByUser);
            }
        }
    }
}
