/*
 * Holds foreign-country amounts keyed by country and then by period start date, so each country
 * has at most one entry per start date. Entries come from get-or-create or strict add. Removing
 * the last entry for a country also drops that country's bucket. The class also sums
 * AmountInHomelandCurrencyToPay over all entries and produces a deep copy through each entry's
 * Copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Dictionaries;

namespace ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts
{
    public class TimesheetForeignCountryAmountsContainer : IEnumerable<TimesheetForeignCountryAmounts>
    {
        /// <summary>
        /// The field is not readonly so that Copy can give the copy its own dictionary.
        /// </summary>
        private Dictionary<Country, Dictionary<DateTime, TimesheetForeignCountryAmounts>> _amountsByCountry;

        public TimesheetForeignCountryAmountsContainer()
        {
            _amountsByCountry = new Dictionary<Country, Dictionary<DateTime, TimesheetForeignCountryAmounts>>();
        }

        /// <summary>
        /// The creator runs only when the country has no entry for exactly this DateTime. A start
        /// date that carries a time of day is a different key from midnight of the same day.
        /// </summary>
        public TimesheetForeignCountryAmounts GetOrCreateAmountsComponent(Country country, DateTime periodStartDate, Func<TimesheetForeignCountryAmounts> amountsCreator)
        {
            if (!_amountsByCountry.ContainsKey(country))
            {
                _amountsByCountry[country] = new Dictionary<DateTime, TimesheetForeignCountryAmounts>();
            }

            if (!_amountsByCountry[country].ContainsKey(periodStartDate))
            {
                _amountsByCountry[country][periodStartDate] = amountsCreator.Invoke();
            }

            return _amountsByCountry[country][periodStartDate];
        }

        /// <summary>
        /// The method returns a new list for each call, and an empty list rather than null for an
        /// unknown country.
        /// </summary>
        public List<TimesheetForeignCountryAmounts> GetExistingAmountsComponent(Country country)
        {
            if (!_amountsByCountry.ContainsKey(country))
            {
                return new List<TimesheetForeignCountryAmounts>();
            }

            return _amountsByCountry[country].Values.ToList();
        }

        public void AddComponent(TimesheetForeignCountryAmounts component)
        {
            if (!_amountsByCountry.ContainsKey(component.Country))
            {
                _amountsByCountry[component.Country] = new Dictionary<DateTime, TimesheetForeignCountryAmounts>();
            }

            // Dictionary.Add throws ArgumentException when the country already has an entry for
            // this period start.
            _amountsByCountry[component.Country].Add(component.PeriodStartDate, component);
        }

        /// <summary>
        /// Removal goes by the component's Country and PeriodStartDate keys, not by reference.
        /// Whatever entry is filed under those keys is removed, and an unknown key is ignored.
        /// </summary>
        public void RemoveComponent(TimesheetForeignCountryAmounts component)
        {
            if (!_amountsByCountry.ContainsKey(component.Country))
            {
                return;
            }

            if (!_amountsByCountry[component.Country].ContainsKey(component.PeriodStartDate))
            {
                return;
            }

            _amountsByCountry[component.Country].Remove(component.PeriodStartDate);

            // Dropping the emptied country bucket keeps the outer dictionary holding only
            // countries that still have amounts.
            if (!_amountsByCountry[component.Country].Values.Any())
            {
                _amountsByCountry.Remove(component.Country);
            }
        }

        public void ClearAllComponents()
        {
            _amountsByCountry.Clear();
        }

        /// <summary>
        /// The sum is recomputed on every read and is 0 when the container is empty.
        /// </summary>
        public decimal AmountInHomelandCurrencyToPaySum
        {
            get
            {
                decimal amount = 0.0M;
                foreach (TimesheetForeignCountryAmounts x in _amountsByCountry.Values.SelectMany(x => x.Values))
                {
                    amount += x.AmountInHomelandCurrencyToPay;
                }

                return amount;
            }
        }

        public IEnumerable<TimesheetForeignCountryAmounts> GetAllComponents()
        {
            return _amountsByCountry.Values.SelectMany(x => x.Values);
        }

        public IEnumerator<TimesheetForeignCountryAmounts> GetEnumerator()
        {
            return _amountsByCountry.Values.SelectMany(x => x.Values).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// MemberwiseClone alone would share the nested dictionaries, so the copy gets a fresh one.
        /// Each entry's Copy is then added again under that copy's own Country and PeriodStartDate.
        /// </summary>
        public TimesheetForeignCountryAmountsContainer Copy()
        {
            TimesheetForeignCountryAmountsContainer copy = (TimesheetForeignCountryAmountsContainer)MemberwiseClone();
            copy._amountsByCountry = new Dictionary<Country, Dictionary<DateTime, TimesheetForeignCountryAmounts>>();
            foreach (var x in _amountsByCountry)
            {
                foreach (var y in x.Value)
                {
                    copy.AddComponent(y.Value.Copy());
                }
            }

            return copy;
        }
    }
}
