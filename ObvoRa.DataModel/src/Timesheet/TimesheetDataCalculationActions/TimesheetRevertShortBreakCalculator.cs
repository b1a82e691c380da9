/*
 * Takes the short break settled on a day with less than six hours of planned schedule and hands it
 * back to the breaks calculator for re-mapping. ShouldProcessDay requires a non-null list of
 * non-rest activities and an active contract that is not civil-law or self-employment. ProcessDay
 * then zeroes the short-break cell, unmarks the activity, and runs ProcessBreak. Finally it caps
 * the holiday week overhours cell at the day's work time.
 */
using System;
using System.Linq;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetRevertShortBreakCalculator : TimesheetDayBasedCalculatorBase
    {
        /// <summary>
        /// Days whose planned schedule reaches this value keep their short break; 6:00 exactly
        /// already counts as reaching it.
        /// </summary>
        private static readonly TimeSpan MaximalScheduleToRevert = new TimeSpan(6, 0, 0);
        private readonly IDriverContractReaderModel _contractReader;
        private readonly IModelCreator _modelCreator;

        public TimesheetRevertShortBreakCalculator(IDriverContractReaderModel contractReader, IModelCreator modelCreator)
        {
            _contractReader = contractReader;
            _modelCreator = modelCreator;
        }

        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            if(dayData.DayActivitiesWithoutRests == null)
            {
                return false;
            }

            var driverContract = _contractReader.FindActiveContract(dayData.DayDate);
            if (driverContract == null || driverContract.Type.IsCivilLawAgreementOrSelfEmployment())
            {
                return false;
            }

            return true;
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            var scheduledWorkTimeCell = timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>().TimesheetDateToValue[dayData.DayDate];
            // ProcessDay reads DayActivitiesWithoutRests without a null check, relying on
            // ShouldProcessDay having rejected days where it is null.
            if (scheduledWorkTimeCell.CellValue.Value >= MaximalScheduleToRevert)
            {
                return;
            }

            var shortBreakEvent = timesheetPart.GetEvent<ShortBreaksTimesheetChildEvent>();

            var shortBreakActivities = dayData.DayActivitiesWithoutRests.Where(x => x.SettledByEventType == typeof(ShortBreaksTimesheetChildEvent)).ToList();

            if (!shortBreakActivities.Any())
            {
                return;
            }
            // Only the first short-break activity is reverted; any further ones keep their mark.
            var shortBreakActivity = shortBreakActivities.First();

            shortBreakEvent.RefreshValue(dayData, TimeSpan.Zero);
            // The mark is cleared before ProcessBreak, so the activity reaches the breaks
            // calculator no longer marked as a short break. It also stays unmarked when
            // ProcessBreak returns early, and the short-break cell stays at zero.
            shortBreakActivity.SettledByEventType = null;

            ProcessBreak(shortBreakActivity, dayData, timesheetPart, configuration);

            var holidayEvent = timesheetPart.GetEvent<HolidayWeekOverhoursTimesheetEvent>();
            var workDayEvent = timesheetPart.GetEvent<WorkTimeTimesheetEvent>();
            // The threshold is eight hours despite the variable name.
            var nineHours = new TimeSpan(8,0,0);
            // When there are holiday overhours and work time is under 8:00, the overhours are set
            // to the work time. For example, 8:00 of overhours with 7:00 of work becomes 7:00.
            if (holidayEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value > TimeSpan.Zero && workDayEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value < nineHours)
            {
                holidayEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value = workDayEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value;
            }
        }

        private void ProcessBreak(TimesheetCalculatorDriverActivity activityToRevert, TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            // With MapOnlyMinimalBreaks set, the break is not re-mapped when driving is at most
            // one minute and work is at most six hours.
            if (configuration.MapOnlyMinimalBreaks)
            {
                var minimalBreakTime = new TimeSpan(0,1,0);
                var minimalWorkTime = new TimeSpan(6, 0, 0);

                var activityTime = timesheetPart.GetEvent<DrivingTimesheetChildEvent>().TimesheetDateToValue[dayData.DayDate].CellValue.Value;
                var workTime = timesheetPart.GetEvent<WorkTimesheetChildEvent>().TimesheetDateToValue[dayData.DayDate].CellValue.Value;

                if (activityTime <= minimalBreakTime && workTime <= minimalWorkTime)
                {
                    return;
                }
            }
            // A new breaks calculator is built per call, sharing this instance's contract reader
            // and model creator.
            var breakCalculator = new TimesheetBreaksCalculator(_contractReader, _modelCreator);
            breakCalculator.ProcessBreak(timesheetPart, dayData, activityToRevert, configuration);
        }

    }
}
