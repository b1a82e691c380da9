/*
 * Reduces additional rates for a period between the given dates, using the timesheet part and
 * driver contract; it returns nothing.
 */
using System;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Models;

namespace ObvoRa.DataModel.Timesheet.Interfaces
{
    public interface ITimesheetAdditionalRatesReducer
    {
        void ReduceAdditionalRates(DriverAdditionalRates additionalRates, DateTime periodStartDate, DateTime periodEndDate, TimesheetPartModel timesheetPart, DriverContract contract);
    }
}
