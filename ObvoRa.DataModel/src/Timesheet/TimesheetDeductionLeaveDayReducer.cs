/*
 * Lowers a deduction by the share of planned minutes that fall on leave, but only for contracts
 * that opt into leave reduction and into the laundry-addition flag. The share comes from a
 * leave-rate calculation over the period and the timesheet part.
 */
using System;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Amounts;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;

namespace ObvoRa.DataModel.Timesheet
{
    public class TimesheetDeductionLeaveDayReducer : ITimesheetDeductionDayReducer
    {
        private readonly TimesheetConfiguration _timesheetConfiguration;

        public TimesheetDeductionLeaveDayReducer(TimesheetConfiguration timesheetConfiguration)
        {
            _timesheetConfiguration = timesheetConfiguration;
        }

        public decimal ReduceDeduction(decimal deduction, decimal initialDeduction, DateTime periodStartDate, DateTime periodEndDate, TimesheetPartModel timesheetPart, DriverContract contract)
        {
            // A contract with both leave flags off leaves the deduction unchanged.
            if (contract.ReduceDeductionForLeave == false && contract.ReduceDeductionForNotPaidLeave == false)
                return deduction;

            // Unpaid leave is also counted when the configuration demands it, even if the contract
            // flag is off.
            var leaveReducer = new LeaveReducerRate(contract.ReduceDeductionForLeave, contract.ReduceDeductionForNotPaidLeave || _timesheetConfiguration.NotPaidLeaveAlywasReducePayment);
            leaveReducer.CalculateReducerRate(periodStartDate, periodEndDate, timesheetPart);

            var notReduceVacation = new LeaveReducerRate(false, _timesheetConfiguration.NotPaidLeaveAlywasReducePayment);
            notReduceVacation.CalculateReducerRate(periodStartDate, periodEndDate, timesheetPart);

            // The factor is the ratio of minutes to reduce to planned minutes, for example 480 of
            // 9600 gives 0.05. It is null when nothing is planned, which avoids a division by
            // zero.
            decimal? factor = leaveReducer.PlannedHours.TotalMinutes > 0 ? (decimal?)(leaveReducer.HoursToReduce.TotalMinutes / leaveReducer.PlannedHours.TotalMinutes) : null;
            if (contract.ReduceAdditionForLaundry)
                return ReduceAmountRate(deduction, factor);

            return deduction;
        }

        private decimal ReduceAmountRate(decimal toReduce, decimal? reductionRate)
        {
            // A factor of exactly 1 reduces the deduction to zero.
            if (reductionRate == null)
                return toReduce;

            // Example: a deduction of 200 with a factor of 0.05 loses 10.00 and becomes 190.00.
            toReduce -= Math.Round(toReduce * reductionRate.Value, 2, MidpointRounding.AwayFromZero);
            // Anything under one cent, including negative results from a factor above 1, becomes
            // zero.
            if (toReduce < new decimal(0.01))
                toReduce = 0.0m;
            return toReduce;
        }
    }
}
