/*
 * Lowers a contract's monthly rate by passing it through a chain of day reducers. Each reducer
 * receives the running rate and the rate as first given, and its result feeds the next one.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Amounts;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;

namespace ObvoRa.DataModel.Timesheet
{
    public class TimesheetContractDataReducer
    {
        private readonly TimesheetConfiguration _configuration;
        /// <summary>
        /// Reducers run in insertion order, so the leave reducer sees the rate before the
        /// sick-leave reducer does.
        /// </summary>
        private readonly List<ITimesheetContractDataDayReducer> _rateReducers = new List<ITimesheetContractDataDayReducer>();

        public TimesheetContractDataReducer(TimesheetConfiguration timesheetConfiguration)
        {
            _configuration = timesheetConfiguration;
            _rateReducers.Add(new TimesheetContractDataLeaveDayReducer(_configuration));
            _rateReducers.Add(new TimesheetContractDataSickLeaveDayReducer(_configuration));
        }

        public decimal GetReducedContractDataForContract(decimal monthRate, DateTime periodStartDate, DateTime periodEndDate, TimesheetPartModel timesheetPart,
            DriverContract contract)
        {
            if (_configuration.ReduceBasePaymentOnLeaves)
                return monthRate;

            // Kept aside so every reducer can base its share on the unreduced rate, even after
            // earlier reducers have lowered monthRate.
            var initialRate = monthRate;
            foreach (var rateReducer in _rateReducers)
            {
                monthRate = rateReducer.ReduceMonthRate(monthRate, initialRate, periodStartDate, periodEndDate, timesheetPart, contract);
            }
            return monthRate;
        }
    }
}
