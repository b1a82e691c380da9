/*
 * Supplies the month payroll for a given driver and timesheet part.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Models;

namespace ObvoRa.DataModel.Timesheet.Payroll
{
    public interface IMonthPayrollModel
    {
        MonthPayroll GetModelForPart(Driver driver, TimesheetPartModel timesheetPart);
    }
}
