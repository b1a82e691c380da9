/*
 * Holds at most one amount component per Type key and enumerates them ordered by OrderIndex, then
 * EventName. ContainerChanged fires only when GetOrCreateAmountsForEvent adds an entry or
 * RemoveAmountsForEvent removes one. AddAmountsForEvent, Clear and Merge change the contents
 * without raising it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
  public class TimesheetAmountComponentsContainer : IEnumerable<TimesheetAmountComponentBase>
  {

    public event Action ContainerChanged;
    private readonly Dictionary<Type, TimesheetAmountComponentBase> _eventAmounts;

    private TimesheetAmountComponentsContainer(Dictionary<Type, TimesheetAmountComponentBase> events)
    {
      _eventAmounts = new Dictionary<Type, TimesheetAmountComponentBase>(events);
    }

    public TimesheetAmountComponentsContainer()
    {
      _eventAmounts = new Dictionary<Type, TimesheetAmountComponentBase>();
    }

    /// <summary>
    /// The creator runs only when the type is absent; an existing entry is returned as it is and
    /// raises no event.
    /// </summary>
    public T GetOrCreateAmountsForEvent<T>(Func<T> amountsCreator) where T : TimesheetAmountComponentBase
    {
     if (!_eventAmounts.ContainsKey(typeof(T)))
     {
       _eventAmounts.Add(typeof(T), amountsCreator());
        ContainerChanged?.Invoke();
      }

      return (T) _eventAmounts[typeof(T)];
    }

    public void RemoveAmountsForEvent<T>() where T : TimesheetAmountComponentBase
    {
      if (_eventAmounts.ContainsKey(typeof(T)))
      {
        _eventAmounts.Remove(typeof(T));
        ContainerChanged?.Invoke();
      }
    }

    /// <summary>
    /// Returns null rather than throwing when no component is stored under type T.
    /// </summary>
    public T GetExistingAmountsForEvent<T>() where T : TimesheetAmountComponentBase
    {
      return _eventAmounts.ContainsKey(typeof(T)) ? (T)_eventAmounts[typeof(T)] : null;
    }

    /// <summary>
    /// Keys by the runtime type, so adding a second component of the same type throws
    /// ArgumentException from Dictionary.Add.
    /// </summary>
    public void AddAmountsForEvent(TimesheetAmountComponentBase amountsForEvent)
    {
      _eventAmounts.Add(amountsForEvent.GetType(), amountsForEvent);
    }

    public IEnumerable<TimesheetAmountComponentBase> GetAllEventAmounts()
    {
      return _eventAmounts.Values.OrderBy(x => x.OrderIndex).ThenBy(x => x.EventName);
    }

    public IEnumerator<TimesheetAmountComponentBase> GetEnumerator()
    {
      return _eventAmounts.Values.OrderBy(x => x.OrderIndex).ThenBy(x => x.EventName).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    public void Clear()
    {
      _eventAmounts.Clear();
    }

    /// <summary>
    /// Copies the dictionary, so additions to and removals from the clone are independent of this
    /// container. The clone still shares the same component instances and gets no ContainerChanged
    /// handlers.
    /// </summary>
    public TimesheetAmountComponentsContainer Clone()
    {
      return new TimesheetAmountComponentsContainer(_eventAmounts);
    }

    /// <summary>
    /// Types that are not present are skipped, and the selected components are shared rather than
    /// copied.
    /// </summary>
    public TimesheetAmountComponentsContainer Clone(IEnumerable<Type> typesToClone)
    {
      var cloned = new TimesheetAmountComponentsContainer();
      foreach (var typeToClone in typesToClone)
      {
        if (_eventAmounts.ContainsKey(typeToClone))
        {
          cloned._eventAmounts[typeToClone] = _eventAmounts[typeToClone];
        }
      }
      return cloned;
    }

    /// <summary>
    /// A component whose type is already present replaces the current one; components of other
    /// types are added.
    /// </summary>
    public void Merge(TimesheetAmountComponentsContainer containerToMerge)
    {
      foreach (var amountComponentBase in containerToMerge)
      {
        _eventAmounts[amountComponentBase.GetType()] = amountComponentBase;
      }
    }
  }
}
