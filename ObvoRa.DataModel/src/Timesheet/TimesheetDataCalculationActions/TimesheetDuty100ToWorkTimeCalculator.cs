/*
 * Moves time from a day's Duty100TimesheetEvent into the Duty100ToWorkTimeChildEvent until the
 * planned scheduled work time, less free time for overtime and duty, is filled. Activities already
 * settled by Duty100 are taken in list order. Before each one, working-time activities that end by
 * its start are subtracted from the remaining gap. Activities are split where needed, so only the
 * part that fits changes its settled event and becomes working time. Days without activities,
 * without a contract, or with a civil-law or self-employment contract are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aladdin.HASP;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using TimesheetConfiguration = ObvoRa.DataModel.Timesheet.Configuration.TimesheetConfiguration;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetDuty100ToWorkTimeCalculator : TimesheetDayBasedCalculatorBase
    {
        private readonly IDriverContractReaderModel _contractReader;

        public TimesheetDuty100ToWorkTimeCalculator(IDriverContractReaderModel contractReader)
        {
            _contractReader = contractReader;
        }

        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            if (dayData.DayActivitiesWithoutRests == null)
                return false;

            DriverContract contract = _contractReader.FindActiveContract(dayData.DayDate);
            if (contract == null || contract.Type.IsCivilLawAgreementOrSelfEmployment())
                return false;

            return true;
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            var workTimeEvent = timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>();
            var freeTimeForOvertime = timesheetPart.GetEvent<FreeTimeForOvertimeTimesheetEvent>();
            var freeTimeForDuty = timesheetPart.GetEvent<FreeTimeForDutyTimesheetEvent>();

            TimeSpan gapToFill = workTimeEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value
                                    - freeTimeForOvertime.TimesheetDateToValue[dayData.DayDate].CellValue.Value
                                    - freeTimeForDuty.TimesheetDateToValue[dayData.DayDate].CellValue.Value;

            // Working-time activities are ordered by start time. Each is subtracted from the gap
            // once, when the first Duty100 activity starting at or after its end is reached.
            List<TimesheetCalculatorDriverActivity> notSettledActivities = dayData.DayActivitiesWithoutRests.Where(x => x.IsWorkingTimeActivity).OrderBy(x => x.StartTime).ToList();

            // ToList takes a snapshot because SplitActivity inserts into the day's activity list
            // during the loop. Remainders inserted by a split are not visited here.
            foreach (TimesheetCalculatorDriverActivity activity in dayData.DayActivitiesWithoutRests.Where(x => x.SettledByEventType == typeof(Duty100TimesheetEvent)).ToList())
            {
                while (notSettledActivities.Any() && notSettledActivities.First().EndTime <= activity.StartTime)
                {
                    gapToFill -= notSettledActivities.First().Duration;
                    notSettledActivities.RemoveAt(0);
                }

                gapToFill = MoveActivityToWorkTime(gapToFill, dayData, activity,
                    timesheetPart.GetEvent<Duty100TimesheetEvent>(), timesheetPart.GetEvent<Duty100ToWorkTimeChildEvent>());
            }
        }

        private TimeSpan MoveActivityToWorkTime(TimeSpan gapToFill, TimesheetExtendedDaySettings dayData, TimesheetCalculatorDriverActivity activityToMove, Duty100TimesheetEvent sourceEvent, Duty100ToWorkTimeChildEvent destinationEvent)
        {
            // Once the gap is used up, nothing moves, and zero is returned so that later
            // activities also move nothing.
            if (gapToFill <= TimeSpan.Zero)
                return TimeSpan.Zero;

            var availability100Time = activityToMove.Duration;
            var sourceEventTime = sourceEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value;
            // An activity is cut first to the time still held by the Duty100 event and then to the
            // gap. For example, a 3h activity with 5h left in the event and a 2h gap is split at
            // 2h: 2h moves, the event keeps 3h and zero is returned.
            if (availability100Time > sourceEventTime)
            {
                SplitActivity(dayData, sourceEventTime, activityToMove);
                availability100Time = activityToMove.Duration;
            }

            if (availability100Time > gapToFill)
            {
                SplitActivity(dayData, gapToFill, activityToMove);
                availability100Time = activityToMove.Duration;
            }

            sourceEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value -= availability100Time;
            destinationEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value += availability100Time;
            activityToMove.SettledByEventType = destinationEvent.GetType();
            activityToMove.IsWorkingTimeActivity = true;

            return gapToFill - availability100Time;
        }

        /// <summary>
        /// Shortens the activity to the given length from its start and inserts right after it a
        /// clone whose start is set to the new end. The list stays in time order, and the moved
        /// part keeps the original object.
        /// </summary>
        private void SplitActivity(TimesheetExtendedDaySettings dayData, TimeSpan gapToFill, TimesheetCalculatorDriverActivity activityToSplit)
        {
            int splitElementIndex = dayData.DayActivitiesWithoutRests.IndexOf(activityToSplit);
            var secondSplitElement = activityToSplit.Clone();
            activityToSplit.EndTime = activityToSplit.StartTime + gapToFill;
            secondSplitElement.StartTime = activityToSplit.EndTime;
            dayData.InsertDayActivity(splitElementIndex + 1, secondSplitElement);
        }
    }
}
