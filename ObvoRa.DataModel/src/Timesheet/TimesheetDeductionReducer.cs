/*
 * Applies a chain of day reducers to a contract's deduction. Each reducer gets the running
 * deduction and the original one, and its output becomes the next reducer's input.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;

namespace ObvoRa.DataModel.Timesheet
{
    public class TimesheetDeductionReducer
    {
        private readonly TimesheetConfiguration _configuration;
        /// <summary>
        /// Insertion order is application order: leave first, then sick leave.
        /// </summary>
        private readonly List<ITimesheetDeductionDayReducer> _rateReducers = new List<ITimesheetDeductionDayReducer>();

        public TimesheetDeductionReducer(TimesheetConfiguration timesheetConfiguration)
        {
            _configuration = timesheetConfiguration;
            _rateReducers.Add(new TimesheetDeductionLeaveDayReducer(_configuration));
            _rateReducers.Add(new TimesheetDeductionSickLeaveDayReducer(_configuration));
        }

        public decimal GetReducedDeductionForContract(decimal deduction, DateTime periodStartDate, DateTime periodEndDate, TimesheetPartModel timesheetPart, DriverContract contract)
        {
            // Kept so later reducers can still compute from the unreduced deduction.
            var initialDeduction = deduction;
            foreach (var rateReducer in _rateReducers)
            {
                deduction = rateReducer.ReduceDeduction(deduction, initialDeduction, periodStartDate, periodEndDate, timesheetPart, contract);
            }
            return deduction;
        }
    }
}
