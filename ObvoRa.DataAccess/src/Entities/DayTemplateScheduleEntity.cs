/*
 * Repeats the day schedule fields one for one and adds the id of a timesheet schedule template, so
 * each row is a template day rather than a scheduled day.
 */
namespace ObvoRa.DataAccess.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public class DayTemplateScheduleEntity
    {
        public long DayTemplateScheduleEntityId { get; set; }

        public int DayType { get; set; }

        public DateTime DayDate { get; set; }

        public DateTime? DayStartTime { get; set; }

        public long? DayScheduleTime { get; set; }

        public bool IsTypeModified { get; set; }

        public DateTime ModificationDate { get; set; }

        public long TimesheetScheduleTemplateEntityId { get; set; }
    }
}
