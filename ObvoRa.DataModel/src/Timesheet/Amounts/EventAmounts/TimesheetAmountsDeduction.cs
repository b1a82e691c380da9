/*
 * Represents a deduction amount for one driver day type. It counts as an unpaid-leave deduction
 * when the day type is unpaid leave or unpaid sick leave, and as a general deduction otherwise.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Interfaces;
using System.Collections.Generic;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
  public class TimesheetAmountsDeduction : TimesheetAmountComponentBase
  {
    private readonly DriverDayType _dayType;

    public TimesheetAmountsDeduction(
        DriverDayType dayType,
        IEnumerable<ITimesheetRate> rates,
        TimesheetAmountCalculationUnitType calculationUnit,
        System.TimeSpan initialDuration,
        int days,
        System.TimeSpan workTimeDuration) : base(rates, calculationUnit, initialDuration)
    {
      _dayType = dayType;
      Days = days;
      WorkTimeDuration = workTimeDuration;
    }

    /// <summary>
    /// Leaves Days at 0 and WorkTimeDuration at zero, so a day-based amount is 0 until Days is set.
    /// </summary>
    public TimesheetAmountsDeduction(
        DriverDayType dayType,
        ITimesheetRate rate,
        TimesheetAmountCalculationUnitType calculationUnit) 
        : base(rate, calculationUnit)
    {
      _dayType = dayType;
    }

    public override string EventName => Resources.DeductionEventName;

    public override TimesheetAmountComponentType AmountComponentType => (_dayType.IsNotPaidLeaveDayType() || _dayType.IsNotPaidSickDayType()) ? TimesheetAmountComponentType.DeductionForNotPaidLeave : TimesheetAmountComponentType.Deductions;

    public DriverDayType DayType => _dayType;

    public int Days { get; set; }
    public System.TimeSpan WorkTimeDuration { get; set; }

    /// <summary>
    /// With a day unit the amount is the rate sum times Days, e.g. 45.50 × 3 = 136.50; other units
    /// use the base calculation.
    /// </summary>
    protected override decimal CalculateAmount()
    {
      if(CalculationUnit == TimesheetAmountCalculationUnitType.Days)
      {
        return Rates.RatesSum * (new decimal(Days));
      }

      return base.CalculateAmount();
    }
  }
}
