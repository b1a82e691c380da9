/*
 * Holds a named month template with its schedule days and the drivers it applies to; equality
 * compares the id, Month and Name, with the hash from the id alone.
 */
using System;
using System.Collections.Generic;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// A month schedule template with its days and the drivers it applies to.
    /// </summary>
    public class TimesheetScheduleTemplateEntity : EntityDefaultFieldsWithCustomerId, IEquatable<TimesheetScheduleTemplateEntity>
    {
        public long TimesheetScheduleTemplateEntityId { get; set; }
        public DateTime Month { get; set; }
        public string Name { get; set; }
        public virtual List<DriverEntity> Drivers { get; set; }
        public virtual List<DayTemplateScheduleEntity> ScheduleDays { get; set; }

        public bool Equals(TimesheetScheduleTemplateEntity other)
        {
            // Drivers and ScheduleDays are ignored, and Month compares by ticks, so 1 March at
            // midnight and 1 March at 00:01 differ while DateTime Kind is ignored.
            return other != null && TimesheetScheduleTemplateEntityId == other.TimesheetScheduleTemplateEntityId && Month == other.Month && string.Equals(Name, other.Name);
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((TimesheetScheduleTemplateEntity)obj);
        }

        public override int GetHashCode()
        {
            return TimesheetScheduleTemplateEntityId.GetHashCode();
        }
    }
}
