/*
 * Fills a timesheet part model from one stored event entity; it returns void, so any result is
 * written into the part that is passed in.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Timesheet.Models;

namespace ObvoRa.DataModel.Converters.Timesheet
{
    public interface ITimesheetEventEntityToModelConverter
    {
        void ConvertToModel(TimesheetEventEntity entity, TimesheetPartModel timesheetPart);
    }
}
