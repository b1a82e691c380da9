/*
 * Holds month-bound amount components in a two-level map, keyed by month and then by the
 * component's runtime type, so a month has at most one component of each type. Callers fetch or
 * lazily create a typed component per month, query one type across all months, and enumerate
 * everything sorted by month, OrderIndex and name. Both Clone overloads and Merge share component
 * instances rather than copying them. ContainerChanged fires only when GetOrCreateAmountsForEvent
 * creates a component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetAmountComponentsWithDateContainer : IEnumerable<TimesheetAmountComponentWithDateBase>
    {
        /// <summary>
        /// Keys are exact DateTime values, so two dates in the same month but with different days
        /// or times land under separate entries.
        /// </summary>
        private readonly Dictionary<DateTime, Dictionary<Type, TimesheetAmountComponentWithDateBase>> _eventAmounts;

        public event Action ContainerChanged;

        private TimesheetAmountComponentsWithDateContainer(
            Dictionary<DateTime, Dictionary<Type, TimesheetAmountComponentWithDateBase>> events)
        {
            // Only the outer map is copied; the per-month dictionaries are the same instances as
            // in the source, so adding or removing a type in an existing month shows in both
            // containers.
            _eventAmounts = new Dictionary<DateTime, Dictionary<Type, TimesheetAmountComponentWithDateBase>>(events);
        }

        #region Public methods

        public TimesheetAmountComponentsWithDateContainer()
        {
            _eventAmounts = new Dictionary<DateTime, Dictionary<Type, TimesheetAmountComponentWithDateBase>>();
        }

        /// <summary>
        /// The creator runs only when the month has no component of type T; otherwise the stored
        /// one is returned and the delegate is never called.
        /// </summary>
        public T GetOrCreateAmountsForEvent<T>(DateTime month, Func<T> amountsCreator)
            where T : TimesheetAmountComponentWithDateBase
        {
            if (!_eventAmounts.ContainsKey(month))
            {
                _eventAmounts[month] = new Dictionary<Type, TimesheetAmountComponentWithDateBase>();
            }

            if (!_eventAmounts[month].ContainsKey(typeof(T)))
            {
                _eventAmounts[month].Add(typeof(T), amountsCreator());
                ContainerChanged?.Invoke();
            }

            return (T)_eventAmounts[month][typeof(T)];
        }

        /// <summary>
        /// Removes type T from every month without raising ContainerChanged; months left empty keep
        /// their key and simply contribute nothing.
        /// </summary>
        public void RemoveAmountsForEvent<T>()
            where T : TimesheetAmountComponentWithDateBase
        {
            foreach (KeyValuePair<DateTime, Dictionary<Type, TimesheetAmountComponentWithDateBase>> monthComponents in _eventAmounts)
            {
                if (monthComponents.Value.ContainsKey(typeof(T)))
                {
                    monthComponents.Value.Remove(typeof(T));
                }
            }
        }

        /// <summary>
        /// Returns null when either the month or the type is missing, instead of throwing.
        /// </summary>
        public T GetExistingAmountsForEvent<T>(DateTime month)
            where T : TimesheetAmountComponentWithDateBase
        {
            if (!_eventAmounts.ContainsKey(month))
            {
                return null;
            }

            if (!_eventAmounts[month].ContainsKey(typeof(T)))
            {
                return null;
            }

            return (T)_eventAmounts[month][typeof(T)];
        }

        /// <summary>
        /// Walks months in dictionary key order, which is not sorted; months without a T are
        /// skipped, so an empty list means T is stored nowhere.
        /// </summary>
        public List<T> GetExistingAmountsForEventForAllDates<T>() 
            where T : TimesheetAmountComponentWithDateBase
        {
            List<T> listOfComponents = new List<T>();

            foreach (DateTime key in _eventAmounts.Keys)
            {
                T component = GetExistingAmountsForEvent<T>(key);
                if (component != null)
                {
                    listOfComponents.Add(component);
                }
            }

            return listOfComponents;
        }

        public bool ExistEventForAnyDate<T>()
            where T : TimesheetAmountComponentWithDateBase
        {
            return _eventAmounts.Keys.Any(key => GetExistingAmountsForEvent<T>(key) != null);
        }

        /// <summary>
        /// Keys by the component's Month and runtime type; Dictionary.Add throws ArgumentException
        /// if that month already holds the same type, whereas Merge overwrites.
        /// </summary>
        public void AddAmountsForEvent(TimesheetAmountComponentWithDateBase amountsForEvent)
        {
            if (!_eventAmounts.ContainsKey(amountsForEvent.Month))
            {
                _eventAmounts[amountsForEvent.Month] = new Dictionary<Type, TimesheetAmountComponentWithDateBase>();
            }

            _eventAmounts[amountsForEvent.Month].Add(amountsForEvent.GetType(), amountsForEvent);
        }

        public IEnumerable<TimesheetAmountComponentWithDateBase> GetAllEventAmounts()
        {
            // Orders by month, then OrderIndex, then EventName, so within a month lower OrderIndex
            // values come first and ties fall back to the localized name.
            return
                _eventAmounts.Values
                    .SelectMany(x => x.Values)
                    .OrderBy(x => x.Month)
                    .ThenBy(x => x.OrderIndex)
                    .ThenBy(x => x.EventName);
        }

        public IEnumerator<TimesheetAmountComponentWithDateBase> GetEnumerator()
        {
            return _eventAmounts.Values
                .SelectMany(x => x.Values)
                .OrderBy(x => x.Month)
                .ThenBy(x => x.OrderIndex)
                .ThenBy(x => x.EventName)
                .GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Clear()
        {
            _eventAmounts.Clear();
        }

        public TimesheetAmountComponentsWithDateContainer Clone()
        {
            return new TimesheetAmountComponentsWithDateContainer(_eventAmounts);
        }

        /// <summary>
        /// Copies only the listed types, keeping the same component instances; months holding none
        /// of them are not created, and types found nowhere are ignored.
        /// </summary>
        public TimesheetAmountComponentsWithDateContainer Clone(IEnumerable<Type> typesToClone)
        {
            TimesheetAmountComponentsWithDateContainer container = new TimesheetAmountComponentsWithDateContainer();

            foreach (Type typeToClone in typesToClone)
            {
                foreach (DateTime month in this._eventAmounts.Keys)
                {
                    if (_eventAmounts[month].ContainsKey(typeToClone))
                    {
                        if (!container._eventAmounts.ContainsKey(month))
                        {
                            container._eventAmounts[month] = new Dictionary<Type, TimesheetAmountComponentWithDateBase>();
                        }

                        container._eventAmounts[month][typeToClone] = _eventAmounts[month][typeToClone];
                    }
                }
            }
            return container;
        }

        public void Merge(TimesheetAmountComponentsWithDateContainer containerToMerge)
        {
            // Walks the other container in its sorted order and overwrites any component of the
            // same month and type here; nothing is removed and ContainerChanged is not raised.
            foreach (TimesheetAmountComponentWithDateBase containt in containerToMerge)
            {
                if (!_eventAmounts.ContainsKey(containt.Month))
                {
                    _eventAmounts[containt.Month] = new Dictionary<Type, TimesheetAmountComponentWithDateBase>();
                }

                _eventAmounts[containt.Month][containt.GetType()] = containt;
            }
        }

        #endregion
    }
}
