/*
 * Turns one timesheet event into a list of entities, so a single event may map to several entities
 * for the part with that id.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Timesheet.Interfaces;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Converters.Timesheet
{
    public interface ITimesheetEventModelToEntityConverter
    {
        List<TimesheetEventEntity> ConvertToEntity(ITimesheetEvent eventToConvert, int timesheetPartId);
    }
}
