/*
 * Marks the part of a driver's day that falls under a personal schedule and records how long it
 * lasts. A day passes a contract check first: no active contract, a civil-law or self-employment
 * contract, or personal schedule mode being off all exclude the day. For included days, the
 * working activities that start at or after the relevant rest end are flagged and their durations
 * are summed into the personal-schedule event. Excluded days get zero through the default-value
 * hook.
 */
using System;
using System.Linq;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetPersonalScheduleCalculator : TimesheetDayBasedCalculatorBase
    {
        private readonly IDriverContractReaderModel _contractReader;

        public TimesheetPersonalScheduleCalculator(IDriverContractReaderModel contractReader)
        {
            _contractReader = contractReader;
        }

        /// <summary>
        /// Looks up the contract active on the day's date. The day is processed only when that
        /// contract exists, is neither a civil-law agreement nor self-employment, and has personal
        /// schedule mode on.
        /// </summary>
        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            var contract = _contractReader.FindActiveContract(dayData.DayDate);
            // if contract is null, it means that driver is without employment
            // those are excluded from calculation
            if (contract == null || contract.Type.IsCivilLawAgreementOrSelfEmployment())
            {
                return false;
            }
            // if personal schedule is off
            // then excluded from calculation
            if (!contract.PersonalScheduleMode)
            {
                return false;
            }
            return true;
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            var personalScheduleEvent = timesheetPart.GetEvent<PersonalScheduleTimesheetEvent>();

            // The flag is set before the null check below, so a day with no activity list still
            // has it on, but that day's value is never refreshed.
            personalScheduleEvent.PersonalScheduleTurnOn = true;

            if (dayData.WorkingDayActivities == null)
            {
                return;
            }
            var workingDayActivitiesList = dayData.WorkingDayActivities.ToList();
            // we tag those activities that are of work and occur after day rest
            if (dayData.DayRestsEvents == null || dayData.DayRestsEvents.Count == 0)
            {
                var timeSpan = new TimeSpan(workingDayActivitiesList.Sum(activity => activity.Duration.Ticks));
                workingDayActivitiesList.ForEach(x => x.IsPersonalScheduleActivity = true);
                personalScheduleEvent.RefreshValue(dayData, timeSpan);
                return;
            }
            // When every rest is a first part, the cut-off is the latest rest end; e.g. rests
            // ending 05:00 and 07:00 keep only activities starting at 07:00 or later.
            if (dayData.DayRestsEvents.All(x => x.IsRestFirstPart))
            {
                var allRestsEndTime = dayData.DayRestsEvents.Max(rest => rest.EndTime);
                workingDayActivitiesList = workingDayActivitiesList
                    .Where(activity => activity.StartTime >= allRestsEndTime)
                    .ToList();
                workingDayActivitiesList.ForEach(x => x.IsPersonalScheduleActivity = true);
                personalScheduleEvent.RefreshValue(dayData, new TimeSpan(workingDayActivitiesList.Sum(activity => activity.Duration.Ticks)));
                return;
            }

            // This is reached only when rests exist and at least one of them is not a first part,
            // so Max always has a non-empty set. First-part rests are ignored here, e.g. a first
            // part ending 12:00 and another rest ending 09:00 give a cut-off of 09:00.
            var restEndTime = dayData.DayRestsEvents.Where(x => !x.IsRestFirstPart).Max(rest => rest.EndTime);
            workingDayActivitiesList = workingDayActivitiesList
                .Where(activity => activity.StartTime >= restEndTime)
                .ToList();
            // Activities that were filtered out are left untouched, so only the kept ones get the
            // flag. The sum of their durations becomes the day's value.
            workingDayActivitiesList.ForEach(x => x.IsPersonalScheduleActivity = true);
            var timespan = new TimeSpan(workingDayActivitiesList.Sum(activity => activity.Duration.Ticks));
            personalScheduleEvent.RefreshValue(dayData, timespan);
        }
        protected override void SetDefaultValue(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            timesheetPart.GetEvent<PersonalScheduleTimesheetEvent>().RefreshValue(dayData, TimeSpan.Zero);
        }
    }
}
