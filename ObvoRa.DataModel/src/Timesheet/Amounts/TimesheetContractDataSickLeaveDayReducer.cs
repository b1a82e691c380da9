/*
 * Reduces a monthly contract rate for sick leave days in a timesheet part, using a
 * SickLeaveReducerRate built from the timesheet configuration. When all working days are to be
 * reduced the rate becomes zero; otherwise a per-day amount of one thirtieth of the initial rate
 * is subtracted for each day to reduce.
 */
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;
using System;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class TimesheetContractDataSickLeaveDayReducer : ITimesheetContractDataDayReducer
    {
        private readonly TimesheetConfiguration _timesheetConfiguration;

        public TimesheetContractDataSickLeaveDayReducer(TimesheetConfiguration timesheetConfiguration)
        {
            _timesheetConfiguration = timesheetConfiguration;
        }

        public decimal ReduceMonthRate(decimal monthRate, decimal initialMonthRate, DateTime periodStartDate, DateTime periodEndDate, TimesheetPartModel timesheetPart, DriverContract contract)
        {
            if (_timesheetConfiguration.ReduceBasePaymentOnLeaves)
            {
                return monthRate;
            }

            if (!contract.ReduceContractDataForSickLeave)
            {
                return monthRate;
            }

            var reducerRate = new SickLeaveReducerRate(_timesheetConfiguration);
            reducerRate.CalculateReducerRate(periodStartDate, periodEndDate, timesheetPart);

            if (contract.ReduceMonthRate)
            {
                // The clear flag is set when every working day in the period is a reducible sick
                // day.
                return ReduceRateAmount(monthRate, initialMonthRate, reducerRate.DaysToReduce, (reducerRate.WorkingDaysToReduce == reducerRate.WorkingDays));
            }

            return monthRate;
        }

        protected decimal ReduceRateAmount(decimal toReduce, decimal rate, int daysToReduce, bool clearValue)
        {
            if (clearValue)
            {
                return 0.0m;
            }

            // The per-day amount comes from the initial rate, not the already-reduced one, e.g. 3
            // days of 3000 gives 300.
            decimal toReduceAmount = Math.Round(daysToReduce * rate / 30M, 2, MidpointRounding.AwayFromZero);

            toReduce -= toReduceAmount;

            // Results under one cent, including negatives from many days, are clamped to zero.
            if (toReduce < 0.01m)
            {
                toReduce = 0;
            }

            return toReduce;
        }
    }
}
