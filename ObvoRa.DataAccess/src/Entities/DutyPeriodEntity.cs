using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    ///     Duty period entity
    /// </summary>
    public class DutyPeriodEntity
    {
        /// <summary>
        ///     Primary key
        /// </summary>
        public int DutyPeriodEntityId { get; set; }

        /// <summary>
        ///     Foreign key
        /// </summary>
        public int TimesheetPartEntityId { get; set; }

        /// <summary>
        ///     Start time
        /// </summary>
        public DateTime PeriodStartTime { get; set; }

        /// <summary>
        ///     End time
        /// </summary>
        public DateTime PeriodEndTime { get; set; }

        /// <summary>
        ///     <see langword="true"/> if was in crew; otherwise <see langword="false"/>
        /// </summary>
        public bool Crew { get; set; }

        /// <summary>
        ///     Type of the period
        /// </summary>
        public int Type { get; set; }
    }
}
