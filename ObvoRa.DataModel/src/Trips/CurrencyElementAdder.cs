/*
 * Totals a list of currency-tagged elements in two ways. SumElements adds the original amounts per
 * currency code and returns one CurrencyAmount for each distinct code. SumPLNElements adds up
 * every element's AmountPLN into a single decimal.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Currencies;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Trips
{
    /// <summary>
    /// Proste narzędzie służące do zsumowania wszystkich elementów wg walut.
    /// </summary>
    public class CurrencyElementAdder<T> where T : ICurrencyElement
    {
        public IList<CurrencyAmount> SumElements(IList<T> elements)
        {
            // The first element of a currency adds its entry and later ones add to it, so 10 EUR,
            // 5 USD, 2 EUR gives EUR 12 and USD 5. An empty list gives an empty result.
            Dictionary<CurrencyCode, decimal> data = new Dictionary<CurrencyCode, decimal>();
            foreach (T element in elements)
            {
                if (data.ContainsKey(element.Currency))
                {
                    data[element.Currency] += element.Amount;
                }
                else
                {
                    data.Add(element.Currency, element.Amount);
                }
            }
            return data.Select(p => new CurrencyAmount
            {
                Amount = p.Value,
                Currency = p.Key
            }).ToList();
        }

        public decimal SumPLNElements(IList<T> elements)
        {
            return elements.Sum(element => element.AmountPLN);
        }
    }
}
