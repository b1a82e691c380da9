/*
 * Records one additional bonus on a timesheet part: its type, rate and quantity, tied to that part
 * by a required key.
 */
namespace ObvoRa.DataAccess.Entities
{
    public class TimesheetAdditionalBonusEntity
    {
        public int TimesheetAdditionalBonusEntityId { get; set; }

        /// <summary>
        /// Stored as a plain int, while the default-rates entity stores the
        /// TimesheetAdditionalBonusType enum.
        /// </summary>
        public int BonusType { get; set; }

        public decimal BonusRate { get; set; }

        public int Quantity { get; set; }

        public int TimesheetPartEntityId { get; set; }

        public virtual TimesheetPartEntity TimesheetPartEntity { get; set; }
    }
}
