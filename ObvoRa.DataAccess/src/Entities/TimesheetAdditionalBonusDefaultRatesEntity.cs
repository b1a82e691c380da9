/*
 * Pairs a TimesheetAdditionalBonusType with a default decimal value for timesheet additional
 * bonuses.
 */
namespace ObvoRa.DataAccess.Entities
{
    public class TimesheetAdditionalBonusDefaultRatesEntity
    {
        public int TimesheetAdditionalBonusDefaultRatesEntityId { get; set; }

        public decimal DefaultValue { get; set; }

        public TimesheetAdditionalBonusType RateType { get; set; }
    }
}
