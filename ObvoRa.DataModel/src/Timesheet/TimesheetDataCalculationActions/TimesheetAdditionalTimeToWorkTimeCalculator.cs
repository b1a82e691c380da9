/*
 * Computes, per day, how much time is added to a driver's work time so that it reaches the
 * schedule and lands on the configured rounding step, and stores the result in the
 * AdditionalTimeToWorkTimeChildEvent. It reads the day's actual scheduled work time, work time and
 * the two free-time events, so those must already be filled. Returned free days are left
 * untouched. SetDefaultValue writes the default into the same child event.
 */
using System;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using TimesheetConfiguration = ObvoRa.DataModel.Timesheet.Configuration.TimesheetConfiguration;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetAdditionalTimeToWorkTimeCalculator : TimesheetDayBasedCalculatorBase
    {
        private readonly IDriverContractReaderModel _contractReader;

        public TimesheetAdditionalTimeToWorkTimeCalculator(IDriverContractReaderModel contractReader)
        {
            _contractReader = contractReader;
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            if (dayData.DayType.IsReturnedFreeDay())
                return;

            var actualScheduledWorkTimeEvent = timesheetPart.GetEvent<ActualScheduledWorkTimeTimesheetEvent>();
            var workTimeEvent = timesheetPart.GetEvent<WorkTimeTimesheetEvent>();
            var freeTimeForOvertimeEvent = timesheetPart.GetEvent<FreeTimeForOvertimeTimesheetEvent>();
            var freeTimeForDutyEvent = timesheetPart.GetEvent<FreeTimeForDutyTimesheetEvent>();

            DriverContract contract = _contractReader.FindActiveContract(dayData.DayDate);

            // For a TransportAccurateDistance contract with less than eight hours of work, there
            // is no top-up toward the schedule. Only the amount that rounding adds to the work
            // time is recorded, and the method returns before the general path.
            if (contract != null && contract.Type == DriverContractEntity.ContractType.TransportAccurateDistance
                && workTimeEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value < new TimeSpan(8, 0, 0))
            {
                TimeSpan roundingTimeSpan = workTimeEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value.RoundTo(configuration.CalculationRounding)
                                            - workTimeEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value;
                if (roundingTimeSpan > TimeSpan.Zero)
                    timesheetPart.GetEvent<AdditionalTimeToWorkTimeChildEvent>().RefreshValue(dayData, roundingTimeSpan);
                return;
            }

            // This is the gap between the schedule and what work and free time for overtime and
            // duty already cover. For example, an 8h schedule with 6h of work and 1h of free time
            // leaves 1h; a negative gap is clamped to zero below.
            TimeSpan difference = actualScheduledWorkTimeEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value
                                    - workTimeEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value
                                    - freeTimeForOvertimeEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value
                                    - freeTimeForDutyEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value;
            if (difference < TimeSpan.Zero)
                difference = TimeSpan.Zero;

            // When a short break lies above the schedule, up to the first partial break length is
            // taken off the gap. A gap shorter than that drops to zero; otherwise the flag is
            // cleared and the day's work time reduction is reset to zero.
            if (dayData.IsShortBreakAboveSchedule && difference > TimeSpan.Zero)
            {
                TimeSpan firstShortBreak = Containers.DriverActivity.Breaks.FirstPartialBreakActivity.FirstPartialBreakTime;
                if (difference < firstShortBreak)
                    firstShortBreak = difference;
                else
                {
                    dayData.IsShortBreakAboveSchedule = false;
                    timesheetPart.GetEvent<WorkTimeReductionChildEvent>().RefreshValue(dayData, TimeSpan.Zero);
                }

                difference -= firstShortBreak;
            }

            // This is the amount RoundTo adds to or removes from work plus gap, and adding it
            // makes work plus the final difference equal the rounded total. For example, 6h50 of
            // work and a 1h gap give 7h50; if that rounds to 8h, the difference becomes 1h10.
            var additionalTimeToWorkTime = (workTimeEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value + difference).RoundTo(configuration.CalculationRounding)
                                           - workTimeEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value - difference;

            difference += additionalTimeToWorkTime;

            // Nothing is written when the result is zero or negative.
            if (difference > TimeSpan.Zero)
                timesheetPart.GetEvent<AdditionalTimeToWorkTimeChildEvent>().RefreshValue(dayData, difference);
        }

        protected override void SetDefaultValue(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            timesheetPart.GetEvent<AdditionalTimeToWorkTimeChildEvent>().RefreshValue(dayData, default);
        }
    }
}
