/*
 * Links one driver id to a list of timesheet parts; equality compares only the id and
 * DriverEntityId, and the hash uses the id alone.
 */
using System;
using System.Collections.Generic;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// A driver's timesheet: the settled months (parts) of one driver.
    /// </summary>
    public class TimesheetEntity : EntityDefaultFieldsWithCustomerId, IEquatable<TimesheetEntity>
    {
        public int TimesheetEntityId { get; set; }
        public int DriverEntityId { get; set; }
        public virtual DriverEntity Driver { get; set; }
        public virtual List<TimesheetPartEntity> TimesheetParts { get; set; }

        public bool Equals(TimesheetEntity other)
        {
            // Driver and TimesheetParts are ignored, so two timesheets with the same keys are
            // equal whatever parts each has loaded.
            return other != null && TimesheetEntityId == other.TimesheetEntityId && DriverEntityId == other.DriverEntityId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((TimesheetEntity)obj);
        }

        public override int GetHashCode()
        {
            return TimesheetEntityId.GetHashCode();
        }
    }
}
