/*
 * Groups a time span, a rate and an amount, each set independently.
 */
using System;

namespace ObvoRa.IntegrationDataModel.Model
{
    public class AmountWithDuration
    {
        public TimeSpan Duration { get; set; }
        public decimal Rate { get; set; }
        public decimal Amount { get; set; }
    }
}
