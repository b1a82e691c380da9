/*
 * Converts monthly schedule templates between TimesheetScheduleTemplateModel and its entity. The
 * assigned drivers and day schedules are converted element by element with List.ConvertAll.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Timesheet.Schedule;

namespace ObvoRa.DataModel.Extensions
{
    public static class TimesheetScheduleTemplateExtension
    {
        public static TimesheetScheduleTemplateEntity ConvertToEntity(this TimesheetScheduleTemplateModel template)
        {
            // AssignedDrivers and DaysSchedule are read without null checks, so both lists must
            // exist; the days go through ConvertToTemplateEntity, not ConvertToEntity.
            return new TimesheetScheduleTemplateEntity()
            {
                TimesheetScheduleTemplateEntityId = template.TimesheetScheduleTemplateId,
                Month = template.Month,
                Name = template.Name,
                Drivers = template.AssignedDrivers.ConvertAll(x => x.ConvertToEntity()),
                ScheduleDays = template.DaysSchedule.ConvertAll(x => x.ConvertToTemplateEntity()),
            };                  
        }

        public static TimesheetScheduleTemplateModel ConvertToModel(this TimesheetScheduleTemplateEntity entity)
        {
            // A null Drivers list gives null AssignedDrivers rather than an empty list, while
            // ScheduleDays must be non-null.
            return new TimesheetScheduleTemplateModel()
            {
                TimesheetScheduleTemplateId = entity.TimesheetScheduleTemplateEntityId,
                Month = entity.Month,
                Name = entity.Name,
                AssignedDrivers = entity.Drivers?.ConvertAll(x => x.ConvertToBusinessObject()),
                DaysSchedule = entity.ScheduleDays.ConvertAll(x => x.ConvertToModel())
            };    
        }
    }
}
