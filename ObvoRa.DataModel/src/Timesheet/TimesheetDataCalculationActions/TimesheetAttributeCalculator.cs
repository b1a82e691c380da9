/*
 * Refreshes the attribute timesheet event for each processed day, passing the day's data and an
 * empty string to RefreshValue.
 */
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
  public class TimesheetAttributeCalculator : TimesheetDayBasedCalculatorBase
  {
    protected override void ProcessDay(
      TimesheetExtendedDaySettings dayData,
      TimesheetPartModel timesheetPart,
      TimesheetConfiguration configuration)
    {
      timesheetPart.GetEvent<AttributeTimesheetEvent>().RefreshValue(dayData, string.Empty);
    }
  }
}
