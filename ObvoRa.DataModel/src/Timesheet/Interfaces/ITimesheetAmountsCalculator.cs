using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.Payroll;

namespace ObvoRa.DataModel.Timesheet.Interfaces
{
    /// <summary>
    /// Two entry points: one over a monthly payroll model with parts to recalculate, one over a
    /// whole timesheet.
    /// </summary>
    public interface ITimesheetAmountsCalculator
    {
        /// <summary>
        /// Calculates timesheet amounts
        /// </summary>
        /// <param name="timesheet">timesheet with timesheet parts</param>
        /// <param name="configuration">timesheet configuration</param>
        /// <param name="monthPayrollModel">month payroll model, containers base amounts per timesheet part</param>
        /// <param name="activitiesInPeriod">calculated activities for analysed peroid</param>
        /// <param name="calculatedParts">updated, though part remained intact, eow part</param>
        void CalculateAmounts(TimesheetModel timesheet, TimesheetConfiguration configuration,
            IMonthPayrollModel monthPayrollModel, List<DriverActivity> activitiesInPeriod, List<TimesheetPartModel> calculatedParts);

        /// <summary>
        /// Takes no payroll model, so base amounts are not given per timesheet part here.
        /// </summary>
        void CalculateAmountsForTimesheet(TimesheetModel timesheet, TimesheetConfiguration configuration, List<DriverActivity> activitiesInPeriod);
    }
}
