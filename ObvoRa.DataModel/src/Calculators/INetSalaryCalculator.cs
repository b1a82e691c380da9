/*
 * Declares computing a TimesheetNettoAmountComponent for a driver from one timesheet part and a
 * list of previous months' parts.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Amounts;
using ObvoRa.DataModel.Timesheet.Models;

namespace ObvoRa.DataModel.Calculators
{
   public interface INetSalaryCalculator
   {
      TimesheetNettoAmountComponent Calculate(Driver driver, TimesheetPartModel timesheetPart,
         System.Collections.Generic.List<TimesheetPartModel> previousMonths);
   }
}
