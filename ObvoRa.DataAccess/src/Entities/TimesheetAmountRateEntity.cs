/*
 * Holds one rate for an amount component: its rate type, an optional base rate and percent, and a
 * required RateValue.
 */
namespace ObvoRa.DataAccess.Entities
{
    public class TimesheetAmountRateEntity
    {
        public long TimesheetAmountRateEntityId { get; set; }

        public TimesheetRateType RateType { get; set; }

        public decimal? BaseRate { get; set; }

        public decimal? Percent { get; set; }

        public decimal RateValue { get; set; }
    }
}
