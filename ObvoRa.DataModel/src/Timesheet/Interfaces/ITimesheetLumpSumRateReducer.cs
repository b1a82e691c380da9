/*
 * Reduces lump-sum rates for a dated period using the timesheet part and driver contract; it
 * returns nothing.
 */
using System;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Models;

namespace ObvoRa.DataModel.Timesheet.Interfaces
{
    public interface ITimesheetLumpSumRateReducer
    {
        void ReduceLumpSumRate(DriverLumpSumRates lumpSumRates, DateTime periodStartDate, DateTime periodEndDate, TimesheetPartModel timesheetPart, DriverContract contract);
    }
}
