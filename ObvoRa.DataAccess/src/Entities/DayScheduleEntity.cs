/*
 * Holds one scheduled day: an integer type code, the date, an optional start time, an optional
 * long schedule time, a flag for a changed type and a modification timestamp.
 */
namespace ObvoRa.DataAccess.Entities
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public class DayScheduleEntity
    {
        public long DayScheduleEntityId { get; set; }

        public int DayType { get; set; }

        public DateTime DayDate { get; set; }

        public DateTime? DayStartTime { get; set; }

        public long? DayScheduleTime { get; set; }

        public bool IsTypeModified { get; set; }

        public DateTime ModificationDate { get; set; }
    }
}
