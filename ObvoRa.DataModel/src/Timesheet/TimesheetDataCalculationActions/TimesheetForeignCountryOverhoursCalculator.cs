/*
 * Distributes a timesheet part's already calculated daily overtime onto its foreign country
 * visits. ProcessPart initialises the shared overtime calculator through BeforeProcessing, then
 * for each visit walks the visit's days clipped to the part's month. For each day it replays the
 * working activities in order, counting scheduled time until the planned schedule is used up.
 * Activity time beyond that point, capped by the day's total from the 50%, 100% and returned
 * overtime events, is clipped to the visit window, added to the visit's overhours and split into
 * the two overtime addition events.
 */
using System;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetForeignCountryOverhoursCalculator : TimesheetDayBasedCalculatorBase
    {
        /// <summary>
        /// Used only for its DayOvertimeStartsFrom floor and its GetDayPartFromOvertime split, and
        /// it must be initialised with the configuration before use.
        /// </summary>
        private readonly TimesheetOvertimeCalculator _overtimeCalculator;
        private readonly IDriverContractReaderModel _contractReader;

        public TimesheetForeignCountryOverhoursCalculator(IUnitOfWorkFactory unitOfWorkFactory, IDriverContractReaderModel contractReader)
        {
            _contractReader = contractReader;
            _overtimeCalculator = new TimesheetOvertimeCalculator(unitOfWorkFactory, contractReader);
        }

        protected override void BeforeProcessing(TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            base.BeforeProcessing(timesheetPart, configuration);

            _overtimeCalculator.InitCalculator(configuration);
        }

        protected override void ProcessPart(TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            // Runs before any visit so that _overtimeCalculator is initialised with this
            // configuration.
            BeforeProcessing(timesheetPart, configuration);

            foreach (ForeignCountryWorkTimeTimesheetEvent foreignCountryEvent in timesheetPart.GetEvent<ForeignCountryContainerTimesheetEvent>().ForeignCountryWorkTimeItems)
                foreach (var countryVisit in foreignCountryEvent.CountryVisits)
                {
                    ProcessOverhoursForCountry(countryVisit, foreignCountryEvent, timesheetPart);
                }
        }

        private void ProcessOverhoursForCountry(ForeignCountryWorkTimeTimesheetEvent.CountryVisit countryVisit, ForeignCountryWorkTimeTimesheetEvent foreignCountryEvent, TimesheetPartModel timesheetPart)
        {
            // Visit days are clipped to the part's month, so a visit from the 28th of the previous
            // month to the 3rd is processed for days 1 to 3 only.
            DateTime dayToCalculateOvertime = countryVisit.EnterDate.Date;

            if (dayToCalculateOvertime < timesheetPart.MonthFirstDay)
                dayToCalculateOvertime = timesheetPart.MonthFirstDay;

            DateTime leaveDateToCalculateOvertime = countryVisit.LeaveDate.Date;

            if (leaveDateToCalculateOvertime > timesheetPart.MonthFirstDay.ToMonthLastDay()) leaveDateToCalculateOvertime = timesheetPart.MonthFirstDay.ToMonthLastDay();

            PlannedScheduledWorkTimeTimesheetEvent plannedScheduledWorkTimeEvent = timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>();
            Overtime50TimesheetChildEvent overtime50Event = timesheetPart.GetEvent<Overtime50TimesheetChildEvent>();
            Overtime100TimesheetChildEvent overtime100Event = timesheetPart.GetEvent<Overtime100TimesheetChildEvent>();
            ReturnedOvertimeTimesheetEvent returnedOvertimeEvent = timesheetPart.GetEvent<ReturnedOvertimeTimesheetEvent>();

            for (DateTime day = dayToCalculateOvertime; day <= leaveDateToCalculateOvertime; day = day.AddDays(1))
            {
                DriverContract driverContract = _contractReader.FindActiveContract(day);

                TimeSpan plannedScheduledWorkTime = plannedScheduledWorkTimeEvent.TimesheetDateToValue[day].CellValue.Value;

                // On a day with no planned schedule, the visit's whole work time for that day
                // counts as overhours, and it replaces the cell rather than adding to it.
                if (plannedScheduledWorkTime == TimeSpan.Zero)
                {
                    foreignCountryEvent.OverhoursChildEvent.TimesheetDateToValue[day].CellValue.Value = foreignCountryEvent.TimesheetDateToValue[day].CellValue.Value;
                    continue;
                }
                // Overtime is counted only above at least DayOvertimeStartsFrom, even when less
                // work was planned.
                if (plannedScheduledWorkTime < TimesheetOvertimeCalculator.DayOvertimeStartsFrom)
                    plannedScheduledWorkTime = TimesheetOvertimeCalculator.DayOvertimeStartsFrom;

                // Upper bound for the overhours assigned on this day across all its activities.
                var totalOvertime = overtime50Event.TimesheetDateToValue[day].CellValue.Value +
                                    overtime100Event.TimesheetDateToValue[day].CellValue.Value +
                                    returnedOvertimeEvent.TimesheetDateToValue[day].CellValue.Value;

                // Running totals across the day's activities: scheduled time consumed so far and
                // overtime already assigned.
                var plannedScheduledWorkTimeAcc = TimeSpan.Zero;
                var totalOvertimeAcc = TimeSpan.Zero;

                //Check the number of hours worked, compare if overtime has been 
                foreach (TimesheetCalculatorDriverActivity activity in timesheetPart.TimesheetPartDays.Find(x => x.DayDate == day).WorkingDayActivities)
                {
                    // Personal schedule, rest and no-data activities, and those wholly outside the
                    // visit, neither consume schedule nor produce overtime.
                    if (activity.IsPersonalScheduleActivity ||
                        activity.StartTime >= countryVisit.LeaveDate || activity.EndTime <= countryVisit.EnterDate ||
                        activity.Type == DataModel.Containers.DriverActivity.DriverActivity.ActivityTypes.Rest ||
                        activity.Type == DataModel.Containers.DriverActivity.DriverActivity.ActivityTypes.NoData)
                        continue;

                    if (plannedScheduledWorkTimeAcc + activity.Duration > plannedScheduledWorkTime)
                    {
                        // Example: with 8h planned, 6h of earlier activities, 4h in this one and
                        // nothing assigned yet, 4+6-8-0 gives 2h of overtime from this activity.
                        TimeSpan overtimeSpan = activity.Duration + plannedScheduledWorkTimeAcc - plannedScheduledWorkTime - totalOvertimeAcc;

                        // Caps the overtime so the day never gets more than totalOvertime; with a
                        // totalOvertime of 1h, the 2h above becomes 1h.
                        if (overtimeSpan + totalOvertimeAcc > totalOvertime)
                            overtimeSpan = totalOvertime - totalOvertimeAcc;

                        // Overtime starts where the schedule runs out inside this activity, which
                        // is 2h after its start in the example, or at its start if the schedule
                        // was used up earlier.
                        DateTime overtimeBeginning = activity.StartTime + (plannedScheduledWorkTimeAcc < plannedScheduledWorkTime ? plannedScheduledWorkTime - plannedScheduledWorkTimeAcc : TimeSpan.Zero);
                        DateTime overtimeEnding = overtimeBeginning + overtimeSpan;

                        // Only the part of the overtime interval that overlaps the visit is
                        // counted.
                        if (overtimeBeginning < countryVisit.LeaveDate && overtimeEnding > countryVisit.EnterDate)
                        {
                            if (overtimeBeginning < countryVisit.EnterDate)
                                overtimeBeginning = countryVisit.EnterDate;
                            if (overtimeEnding > countryVisit.LeaveDate)
                                overtimeEnding = countryVisit.LeaveDate;

                            foreignCountryEvent.OverhoursChildEvent.TimesheetDateToValue[day].CellValue.Value += (overtimeEnding - overtimeBeginning);

                            // The overtime calculator splits the clipped interval; the returned
                            // part goes to the 50% addition and the rest to the 100% addition,
                            // each skipped when that overtime is postponed for the day.
                            TimeSpan secondPartOfOvertimeTimeSpan = _overtimeCalculator.GetDayPartFromOvertime(day, overtimeBeginning, overtimeEnding, driverContract);

                            if (!overtime50Event.OvertimeDetails.IsOvertimePostponedForDay(day))
                                foreignCountryEvent.AdditionForOvertime50ChildEvent.TimesheetDateToValue[day].CellValue.Value += secondPartOfOvertimeTimeSpan;

                            if (!overtime100Event.OvertimeDetails.IsOvertimePostponedForDay(day))
                                foreignCountryEvent.AdditionForOvertime100ChildEvent.TimesheetDateToValue[day].CellValue.Value += ((overtimeEnding - overtimeBeginning) - secondPartOfOvertimeTimeSpan);
                        }
                        // The span is accumulated even when it falls outside the visit, so such
                        // overtime still uses up the day's total.
                        totalOvertimeAcc += overtimeSpan;
                    }
                    // Every counted activity consumes schedule, including the ones that produced
                    // overtime.
                    plannedScheduledWorkTimeAcc += activity.Duration;
                }
            }
        }
    }
}
