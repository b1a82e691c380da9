/*
 * Runs a calculation over a timesheet as a template. The public Process stores the period's
 * activities, picks the parts to work on and hands each to ProcessPart. ProcessPart calls
 * BeforeProcessing, walks the part's days choosing ProcessDay or SetDefaultValue for each day, and
 * ends with AfterProcessing. Every hook is empty by default, so a subclass overrides only the
 * steps it needs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public abstract class TimesheetDayBasedCalculatorBase : ITimesheetDataCalculationAction
    {
        /// <summary>
        /// Set on each call to the public Process before any hook runs, so hooks see the activities
        /// of the current call; null before the first call.
        /// </summary>
        protected List<DriverActivity> ActivitiesInPeriod { get; private set; }
        /// <summary>
        /// Filled only through the write-only property below and may stay null, so subclasses must
        /// check for null before reading it.
        /// </summary>
        protected Dictionary<DateTime, TimesheetModel> _alreadyCalculatedTimesheets;
        public Dictionary<DateTime, TimesheetModel> AlreadyCalculatedTimesheets
        {
            set { _alreadyCalculatedTimesheets = value; }
        }

        /// <summary>
        /// The activities must be stored first, because the overridable Process and its hooks read
        /// them from ActivitiesInPeriod.
        /// </summary>
        public void Process(TimesheetModel timesheet, TimesheetConfiguration configuration, List<DriverActivity> activitiesInPeriod)
        {
            ActivitiesInPeriod = activitiesInPeriod;
            Process(timesheet, configuration);
        }
        protected virtual void Process(TimesheetModel timesheet, TimesheetConfiguration configuration)
        {
            var partsToCalculate = GetPartsToCalculate(timesheet, configuration);
            foreach (var timesheetPart in partsToCalculate)
            {
                ProcessPart(timesheetPart, configuration);
            }
        }

        /// <summary>
        /// Days are handled in list order; a day that ShouldProcessDay rejects gets SetDefaultValue
        /// instead of ProcessDay, never both.
        /// </summary>
        protected virtual void ProcessPart(TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            BeforeProcessing(timesheetPart, configuration);
            foreach (var dayData in timesheetPart.TimesheetPartDays)
            {
                if (!ShouldProcessDay(dayData, timesheetPart))
                {
                    SetDefaultValue(dayData, timesheetPart);
                    continue;
                }
                ProcessDay(dayData, timesheetPart, configuration);
            }
            AfterProcessing(timesheetPart, configuration);
        }

        protected virtual void BeforeProcessing(TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {            
        }

        protected virtual void AfterProcessing(TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {      
        }

        protected virtual bool ShouldProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            return true;
        }

        protected virtual void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
        }

        protected virtual void SetDefaultValue(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {            
        }

        /// <summary>
        /// With CalculateAllMonthsForPeriod set, all parts are returned in a new list; otherwise a
        /// one-element list holds only the active part.
        /// </summary>
        protected virtual List<TimesheetPartModel> GetPartsToCalculate(TimesheetModel timesheetModel, TimesheetConfiguration configuration)
        {
            if (configuration.CalculateAllMonthsForPeriod)
            {
                return timesheetModel.TimesheetParts.ToList();
            }

            return new List<TimesheetPartModel>
            {
                timesheetModel.ActiveTimesheetPart
            };
        }
    }
}
