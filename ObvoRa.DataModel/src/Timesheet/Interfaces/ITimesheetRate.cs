/*
 * The smallest cloneable rate contract, carrying only a decimal value.
 */
using System;

namespace ObvoRa.DataModel.Timesheet.Interfaces
{
    public interface ITimesheetRate : ICloneable
    {
        decimal RateValue { get; }
    }
}
