/*
 * An amount in some currency, stored together with the same amount expressed in PLN.
 */
using ObvoRa.DataModel.Containers.Dictionaries;

namespace ObvoRa.DataModel.Interfaces
{
    public interface ICurrencyElement
    {
        decimal Amount { get; set; }
        decimal AmountPLN { get; set; }
        CurrencyCode Currency { get; set; }
    }
}
