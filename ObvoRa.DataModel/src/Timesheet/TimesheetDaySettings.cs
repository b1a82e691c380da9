/*
 * Carries the settings of one timesheet day: its type and the source of its last change, its
 * origin, working-day and warning flags, scheduled and maximum work time, and work-time periods.
 * Only a change to DayType raises DaySettingsChanged; every other property is set silently.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet
{
    /// <summary>
    /// The debugger shows the date, type and modification source, which together identify a day and
    /// how its type was set.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{DayDate}, {DayType}, {TypeModificationSource}")]
    public class TimesheetDaySettings
    {
        public event TimesheetDaySettingsChangedEventHandler DaySettingsChanged;

        public TimesheetDaySettings()
        {
            // A new day counts as derived from activities until a caller sets another origin.
            DayOrigin = TimesheetDayOrigin.FromActivities;
        }

        private DriverDayType _dayType;
        public DriverDayType DayType
        {
            get { return _dayType; }
            // The event fires on every assignment, even when the new type equals the current one.
            set 
            { 
                _dayType = value; 
                NotifyOfDaySettingsChanged();
            }
        }

        public TimesheetDayChange TypeModificationSource { get; set; }
        public TimesheetDayOrigin DayOrigin { get; set; }

        public bool IsWorkingDay { get; set; }
        public bool IsScheduledWorkingDay { get; set; }

        public bool IsFourthWorkingSunday { get; set; }
        public bool IsUserModifiedFreeDay
        {
            get
            {
                // True only for type W whose last change came from the user or was automatic; W
                // days set by any other source do not count.
                return (TypeModificationSource == TimesheetDayChange.ByUser ||
                        TypeModificationSource == TimesheetDayChange.Automatic) &&
                        DayType == DriverDayType.W;
            }
        }

        public bool IsDayWithWarnings { get; set; }
        public bool IsShortBreakAboveSchedule { get; set; }

        public DateTime DayDate { get; set; }

        /// <summary> Scheduled work time on the day </summary>
        public TimeSpan ScheduledWorkTime { get; set; }

        /// <summary> Maximum scheduled work time that can be allowed for this day </summary>
        public TimeSpan MaxScheduledWorkTime { get; set; }

        public DateTime ModificationDate { get; set; }

        public List<WorkTimePeriod> WorkTimePeriods { get; set; }

        private void NotifyOfDaySettingsChanged()
        {
            if (DaySettingsChanged != null)
            {
                DaySettingsChanged(this);
            }
        }
    }
}
