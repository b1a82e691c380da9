/*
 * Lowers a deduction for sick-leave days when the contract has both the sick-leave and the
 * laundry-addition flags set. It either clears the deduction entirely or subtracts a thirtieth of
 * the original deduction per day.
 */
using System;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Amounts;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;

namespace ObvoRa.DataModel.Timesheet
{
    public class TimesheetDeductionSickLeaveDayReducer : ITimesheetDeductionDayReducer
    {
        private readonly TimesheetConfiguration _timesheetConfiguration;

        public TimesheetDeductionSickLeaveDayReducer(TimesheetConfiguration timesheetConfiguration)
        {
            _timesheetConfiguration = timesheetConfiguration;
        }

        public decimal ReduceDeduction(decimal deduction, decimal initialDeduction, DateTime periodStartDate, DateTime periodEndDate, TimesheetPartModel timesheetPart, DriverContract contract)
        {
            if (contract.ReduceDeductionForSickLeave == false)
                return deduction;

            var leaveReducer = new SickLeaveReducerRate(_timesheetConfiguration);
            leaveReducer.CalculateReducerRate(periodStartDate, periodEndDate, timesheetPart);

            if (contract.ReduceAdditionForLaundry)
                return ReduceRateAmount(deduction, initialDeduction, leaveReducer.DaysToReduce, leaveReducer.WorkingDaysToReduce == leaveReducer.WorkingDays);

            return deduction;
        }

        protected decimal ReduceRateAmount(decimal toReduce, decimal rate, int daysToReduce, bool clearValue)
        {
            if (clearValue)
                return 0.0m;

            // The month is always treated as 30 days. Example: a rate of 300 with 5 days removes
            // 50.00.
            var reducedRate = Math.Round(daysToReduce * rate / new decimal(30.0), 2, MidpointRounding.AwayFromZero);
            toReduce -= reducedRate;
            // Results below one cent, including negatives, become zero.
            if (toReduce < new decimal(0.01))
                toReduce = 0.0m;
            return toReduce;
        }
    }
}
