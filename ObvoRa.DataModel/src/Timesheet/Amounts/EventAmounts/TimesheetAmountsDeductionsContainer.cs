/*
 * Keeps one deduction per driver day type and enumerates them in dictionary order, unsorted,
 * unlike the timesheet component container. No change event is raised when entries are added or
 * cleared.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Interfaces;
using System.Collections;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
  public class TimesheetAmountsDeductionsContainer : IEnumerable<TimesheetAmountsDeduction>
  {
    private readonly Dictionary<DriverDayType, TimesheetAmountsDeduction> _dayTypeToAmountsDeduction;
    public TimesheetAmountsDeductionsContainer()
    {
      _dayTypeToAmountsDeduction = new Dictionary<DriverDayType, TimesheetAmountsDeduction>();
    }

    /// <summary>
    /// Only the first call for a day type uses the rate and calculation unit; later calls return
    /// the stored deduction and ignore both arguments.
    /// </summary>
    public TimesheetAmountsDeduction GetOrCreateAmountsDeduction(DriverDayType dayType, ITimesheetRate rate, TimesheetAmountCalculationUnitType calculationUnit)
    {
      if (!_dayTypeToAmountsDeduction.ContainsKey(dayType))
      {
        _dayTypeToAmountsDeduction.Add(dayType, new TimesheetAmountsDeduction(dayType, rate, calculationUnit));
      }

      return _dayTypeToAmountsDeduction[dayType];

    }

    public bool TryGetDedution(DriverDayType dayType, out TimesheetAmountsDeduction dedution)
    {
      return _dayTypeToAmountsDeduction.TryGetValue(dayType, out dedution);
    }

    /// <summary>
    /// Keyed by deduction.DayType, so a day type that is already present throws ArgumentException.
    /// </summary>
    public void AddDeduction(TimesheetAmountsDeduction deduction)
    {
      _dayTypeToAmountsDeduction.Add(deduction.DayType, deduction);
    }

    /// <summary>
    /// Returns the live values collection, so later additions or a Clear show through it.
    /// </summary>
    public IEnumerable<TimesheetAmountsDeduction> GetAllDecutions()
    {
      return _dayTypeToAmountsDeduction.Values;
    }

    public IEnumerator<TimesheetAmountsDeduction> GetEnumerator()
    {
      return _dayTypeToAmountsDeduction.Values.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    public void Clear()
    {
      _dayTypeToAmountsDeduction.Clear();
    }
  }
}
