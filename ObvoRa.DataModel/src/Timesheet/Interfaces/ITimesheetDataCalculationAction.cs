using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;

namespace ObvoRa.DataModel.Timesheet.Interfaces
{
    /// <summary>
    /// Already calculated timesheets must be set before Process so earlier timesheets can be reused
    /// by start date.
    /// </summary>
    public interface ITimesheetDataCalculationAction
    {
        /// <summary>
        /// Dictionary with already calculated timesheets. Key: startDate of a timesheet, value: timesheet.
        /// Needed for waiting eow runtime.
        /// </summary>
        Dictionary<DateTime, TimesheetModel> AlreadyCalculatedTimesheets { set; }

        void Process(TimesheetModel timesheet, TimesheetConfiguration configuration, List<DriverActivity> activitiesInPeriod);
    }
}
