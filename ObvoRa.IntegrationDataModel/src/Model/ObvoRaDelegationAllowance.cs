/*
 * Describes one allowance entry: country, amount, rate, currency, exchange rate, a time span, and
 * a quantity kept as separate integer numerator and denominator parts.
 */
using System;

namespace ObvoRa.IntegrationDataModel.Model
{
    public class ObvoRaDelegationAllowance
    {
        public string AllowanceCountry { get; set; }
        public decimal ExchangeRate { get; set; }
        public decimal AllowanceAmount { get; set; }
        public decimal AllowanceRate { get; set; }
        public string AllowanceCurrency { get; set; }
        public TimeSpan AllowanceTime { get; set; }
        public int AllowanceQuantityDenominatorPart { get; set; }
        public int AllowanceQuantityNumeratorPart { get; set; }
    }
}
