/*
 * Prices one timesheet event as the sum of its rates, applied according to the calculation unit
 * and rounded to two decimals. Subclasses supply the name, type and order index, and may override
 * the calculation or its display. Amount is recomputed on every read, so changes to Duration or
 * the rates show at once. Clone gives each copy its own cloned rates.
 */
using System.Collections.Generic;
using System.Globalization;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataAccess.Entities;
using System;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public abstract class TimesheetAmountComponentBase : ITimesheetAmountComponent
    {
        private TimesheetRateContainer _rates;

        private readonly TimesheetAmountCalculationUnitType _calculationUnit;

        public abstract string EventName { get; }
        public abstract TimesheetAmountComponentType AmountComponentType { get; }

        /// <summary>
        /// Every given rate goes into a fresh container owned by this component.
        /// </summary>
        protected TimesheetAmountComponentBase(IEnumerable<ITimesheetRate> rates, TimesheetAmountCalculationUnitType calculationUnit, TimeSpan initialDuration)
        {
            Duration = initialDuration;
            _calculationUnit = calculationUnit;
            _rates = new TimesheetRateContainer();
            foreach (var rate in rates)
            {
                _rates.AddRate(rate);
            }
        }

        /// <summary>
        /// Duration is left at its default of zero here, so an Hours or Days component built this
        /// way is worth 0 until a caller sets it.
        /// </summary>
        protected TimesheetAmountComponentBase(ITimesheetRate rate, TimesheetAmountCalculationUnitType calculationUnit)
        {
            _calculationUnit = calculationUnit;
            _rates = new TimesheetRateContainer();
            _rates.AddRate(rate);
        }

        public virtual string EventShortName => EventName;
        public TimesheetAmountCalculationUnitType CalculationUnit => _calculationUnit;
        public TimesheetRateContainer Rates => _rates;
        public TimeSpan Duration { get; set; }
        public decimal Amount => CalculateAmount();
        /// <summary>
        /// Formats as currency in the Polish culture, whatever the current thread culture is.
        /// </summary>
        public virtual string AmountToDisplay => Amount.ToString("c", CultureInfo.GetCultureInfo("pl-PL"));
        public virtual int OrderIndex => 100;


        protected virtual decimal CalculateAmount()
        {
            // An Amount is one sum for the period (basis, bonus, reward), so Duration is ignored too.
            if (_calculationUnit == TimesheetAmountCalculationUnitType.Fixed || _calculationUnit == TimesheetAmountCalculationUnitType.Amount)
            {
                return Math.Round(_rates.RatesSum, 2, MidpointRounding.AwayFromZero);
            }
            // Days and Items use Duration.Days, which is only the whole-day part: 2 days 23 hours
            // counts as 2, and 20 hours counts as 0.
            if (_calculationUnit == TimesheetAmountCalculationUnitType.Days || _calculationUnit == TimesheetAmountCalculationUnitType.Items)
            {
                return Math.Round(_rates.RatesSum * Duration.Days, 2, MidpointRounding.AwayFromZero);
            }
            
            {
                // Every other unit, Hours included, uses fractional hours: a rate sum of 25.50
                // over 7 h 30 min gives 191.25.
                return Math.Round(_rates.RatesSum * (decimal) Duration.TotalHours, 2, MidpointRounding.AwayFromZero);   
            }
        }

        public virtual int GetComponentSubType()
        {
            return 0;
        }

        /// <summary>
        /// Does nothing here, so a component that doesn't override it keeps the rates it was built
        /// with.
        /// </summary>
        public virtual void ReloadRate(TimesheetAmounts amounts, decimal additionalHourRate, TimesheetConfiguration configuration)
        {
        }

        public virtual object Clone()
        {
            // MemberwiseClone shares the rate container, so it is replaced with one holding a
            // clone of each rate; any other reference fields a subclass adds stay shared.
            var newComponent = (TimesheetAmountComponentBase)MemberwiseClone();
            newComponent._rates = new TimesheetRateContainer();
            foreach (var rate in _rates)
            {
                newComponent._rates.AddRate((ITimesheetRate)rate.Clone());
            }
            return newComponent;
        }
    }
}
