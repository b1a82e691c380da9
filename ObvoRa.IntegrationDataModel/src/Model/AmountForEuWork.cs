/*
 * Holds a single decimal amount, with no other data or behavior.
 */
namespace ObvoRa.IntegrationDataModel.Model
{
    public class AmountForEuWork
    {
        public decimal Amount { get; set; }
    }
}
