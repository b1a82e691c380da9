/*
 * Steps through timesheet days within a UTC period whose bounds are write-only inputs. The
 * nullable Current members give the day reached, its start and end as dates and times of day, and
 * activity time bounds; CalculateNextDay moves to the following day.
 */
using System;
using ObvoRa.DataModel.Timesheet.Configuration;

namespace ObvoRa.DataModel.Timesheet.Interfaces
{
    public interface ITimesheetDayBoundariesCalculator
    {
        DateTime PeriodUtcStartDate { set; }

        DateTime PeriodUtcEndDate { set; }

        TimesheetDayOrigin DayOrigin { get; }

        DateTime? CurrentDay { get; }

        DateTime? CurrentDayStart { get; }

        DateTime? CurrentDayEnd { get; }
        
        TimeSpan? CurrentDayStartTime { get; }

        TimeSpan? CurrentDayEndTime { get; }

        DateTime? ActivityStartTime { get; }

        DateTime? ActivityEndTime { get; }

        void CalculateNextDay();
    }
}
