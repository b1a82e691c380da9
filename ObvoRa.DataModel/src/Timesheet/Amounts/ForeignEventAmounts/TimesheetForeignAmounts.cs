/*
 * Models money amounts tied to a foreign country. The abstract component keeps a country, a
 * currency rate, a calculation unit and a sign flag, and it recomputes Amount from the rate and a
 * caller-set Duration each time it is read. The container files these components by concrete type
 * and then by rate, so each type has at most one component per rate. It offers get-or-create,
 * strict add and flattened enumeration.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Timesheet.Amounts.EventAmounts;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts
{
    public abstract class TimesheetAmountsForeignCountryBaseComponent : ITimesheetAmountComponent
    {
        private readonly Country _country;
        private readonly TimesheetAmountCalculationUnitType _calculationUnit;
        /// <summary>
        /// The field is not readonly so that Clone can swap in a copied rate.
        /// </summary>
        private ITimesheetForeignCurrencyRate _rate;
        private readonly bool _isNegative;

        public abstract string EventName { get; }
        public abstract TimesheetAmountComponentType AmountComponentType { get; }
        public bool IsNegative => _isNegative;

        public TimesheetAmountsForeignCountryBaseComponent(Country country, ITimesheetForeignCurrencyRate rate, TimesheetAmountCalculationUnitType calculationUnit, bool isNegative = false)
        {
            _country = country;
            _calculationUnit = calculationUnit;
            _rate = rate;
            _isNegative = isNegative;
        }

        public Country Country => _country;
        public ITimesheetForeignCurrencyRate Rate => _rate;
        public TimesheetAmountCalculationUnitType CalculationUnit => _calculationUnit;
        /// <summary>
        /// Callers must set Duration before reading Amount, because every unit except Fixed
        /// multiplies by it.
        /// </summary>
        public TimeSpan Duration { get; set; }
        public decimal Amount => CalculateAmount();

        public string AmountToDisplay
        {
            get
            {
                // With no rate currency, the amount is shown in the pl-PL currency format.
                // Otherwise it uses pl-PL grouping with two decimals, followed by the currency
                // code.
                if (_rate.RateCurrency == null)
                {
                    return Amount.ToString("c", CultureInfo.GetCultureInfo("pl-PL"));
                }

                return Amount.ToString("#,#0.00", CultureInfo.GetCultureInfo("pl-PL")) + " " + _rate.RateCurrency.Code;
            }
        }

        public virtual int OrderIndex => 1;

        /// <summary>
        /// Fixed returns the rate once and ignores Duration. Days and Items multiply by whole
        /// Duration.Days, so 2 days 20 hours counts as 2; neither result is rounded. Any other unit
        /// uses TotalHours and rounds to two places away from zero, so rate 12.5 over 7.5 hours
        /// gives 93.75. A negative component flips the sign of each result.
        /// </summary>
        protected virtual decimal CalculateAmount()
        {
            decimal multiplier = _isNegative ? -1.0M : 1.0M;
            if (_calculationUnit == TimesheetAmountCalculationUnitType.Fixed)
            {
                return multiplier * _rate.RateValue;
            }
            if (_calculationUnit == TimesheetAmountCalculationUnitType.Days || _calculationUnit == TimesheetAmountCalculationUnitType.Items)
            {
                return multiplier * _rate.RateValue * Duration.Days;
            }

            return Math.Round(multiplier * _rate.RateValue * Convert.ToDecimal((decimal)Duration.TotalHours), 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// MemberwiseClone copies the fields shallowly, so the rate is cloned separately and the
        /// copy does not share it. The copy still shares the same Country instance.
        /// </summary>
        public virtual object Clone()
        {
            TimesheetAmountsForeignCountryBaseComponent copy = (TimesheetAmountsForeignCountryBaseComponent)MemberwiseClone();
            copy._rate = (ITimesheetForeignCurrencyRate)Rate.Clone();
            return copy;
        }
    }

    public class TimesheetAmountsForeignCountryComponentContainer : IEnumerable<TimesheetAmountsForeignCountryBaseComponent>
    {
        /// <summary>
        /// The outer key is the component's concrete type and the inner key is its rate, so lookups
        /// rely on the rate's equality and hash code.
        /// </summary>
        private readonly Dictionary<Type, Dictionary<ITimesheetRate, TimesheetAmountsForeignCountryBaseComponent>> _componentsByRate;

        public TimesheetAmountsForeignCountryComponentContainer()
        {
            _componentsByRate = new Dictionary<Type, Dictionary<ITimesheetRate, TimesheetAmountsForeignCountryBaseComponent>>();
        }

        /// <summary>
        /// The creator runs only when nothing is filed under typeof(T) and this rate, so repeat
        /// calls return the same instance.
        /// </summary>
        public T GetOrCreateAmountsComponent<T>(ITimesheetRate rate, Func<T> amountsCreator)
            where T : TimesheetAmountsForeignCountryBaseComponent
        {
            if (!_componentsByRate.ContainsKey(typeof(T)))
            {
                _componentsByRate[typeof(T)] = new Dictionary<ITimesheetRate, TimesheetAmountsForeignCountryBaseComponent>();
            }

            if (!_componentsByRate[typeof(T)].ContainsKey(rate))
            {
                _componentsByRate[typeof(T)][rate] = amountsCreator.Invoke();
            }

            return (T)_componentsByRate[typeof(T)][rate];
        }

        /// <summary>
        /// The entry is filed under the runtime type. Dictionary.Add throws ArgumentException if
        /// that type already has a component for the same rate. The cast throws
        /// InvalidCastException if the rate is not an ITimesheetRate.
        /// </summary>
        public void AddComponent(TimesheetAmountsForeignCountryBaseComponent component)
        {
            if (!_componentsByRate.ContainsKey(component.GetType()))
            {
                _componentsByRate[component.GetType()] = new Dictionary<ITimesheetRate, TimesheetAmountsForeignCountryBaseComponent>();
            }

            _componentsByRate[component.GetType()].Add((ITimesheetRate)component.Rate, component);
        }

        /// <summary>
        /// The sequence is built lazily over the live dictionaries, so adding or clearing while
        /// iterating throws InvalidOperationException.
        /// </summary>
        public IEnumerable<TimesheetAmountsForeignCountryBaseComponent> GetAllComponents()
        {
            return _componentsByRate.Values.SelectMany(x => x.Values);
        }

        public IEnumerator<TimesheetAmountsForeignCountryBaseComponent> GetEnumerator()
        {
            return _componentsByRate.Values.SelectMany(x => x.Values).GetEnumerator();
        }

        public void Clear()
        {
            _componentsByRate.Clear();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
