using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// An overtime day whose return was postponed.
    /// </summary>
    public class TimesheetEventPostponedOvertimeEntity
    {
        public long TimesheetEventPostponedOvertimeEntityId { get; set; }
        public DateTime OvertimeDate { get; set; }
        public bool IsSetByUser { get; set; }
    }
}
