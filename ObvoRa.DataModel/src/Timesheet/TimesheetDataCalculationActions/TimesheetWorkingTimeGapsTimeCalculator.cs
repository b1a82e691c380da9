/*
 * Measures, for each day, how far work time plus both kinds of free time fall short of the planned
 * schedule. Activities counted under a source event are then moved to a destination event to fill
 * that gap. The base version moves duty 50 activities into the duty-50-to-work-time child event
 * when Duty50ToWorkTime is set. An activity longer than the time still available is split, and
 * only its first piece is moved. Moved time is taken off the source cell and added to the
 * destination cell, and each moved activity is marked as working time.
 */
using System;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetWorkingTimeGapsTimeCalculator : TimesheetDayBasedCalculatorBase
    {
        private readonly IDriverContractReaderModel _contractReader;

        public TimesheetWorkingTimeGapsTimeCalculator(IDriverContractReaderModel contractReader)
        {
            _contractReader = contractReader;
        }

        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData,
            TimesheetPartModel timesheetPart)
        {
            // Days without an activity list are skipped, since filling works on individual
            // activities.
            if (dayData.DayActivitiesWithoutRests == null) return false;
            var driverContract = _contractReader.FindActiveContract(dayData.DayDate);
            if (driverContract == null || driverContract.Type.IsCivilLawAgreementOrSelfEmployment()) return false;
            return true;
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData,
            TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            var workTimeEvent = timesheetPart.GetEvent<WorkTimeTimesheetEvent>();
            var plannedScheduledWorkTimeEvent = timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>();
            var freeTimeForOvertimeTimesheetEvent = timesheetPart.GetEvent<FreeTimeForOvertimeTimesheetEvent>();
            var freeTimeForDutyTimesheetEvent = timesheetPart.GetEvent<FreeTimeForDutyTimesheetEvent>();
            // Positive means planned time not yet covered. Example: 8h planned, 6h worked and no
            // free time gives a 2h gap; zero or negative leads FillWorkingTimeGap to do nothing.
            var workingTimeGap = (plannedScheduledWorkTimeEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value -
                                 workTimeEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value -
                                 freeTimeForOvertimeTimesheetEvent.TimesheetDateToValue[dayData.DayDate].CellValue
                                     .Value -
                                 freeTimeForDutyTimesheetEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value);

            FillWorkingTimeForDay(workingTimeGap, dayData, timesheetPart, configuration);
        }

        /// <summary>
        /// Virtual, so a subclass can fill the gap from other sources or in another order.
        /// </summary>
        protected virtual void FillWorkingTimeForDay(TimeSpan gapToFill, TimesheetExtendedDaySettings dayData,
            TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            if (configuration.Duty50ToWorkTime)
            {
                FillWorkingTimeGap(dayData, gapToFill, timesheetPart.GetEvent<Duty50TimesheetEvent>(),
                    timesheetPart.GetEvent<Duty50ToWorkTimeChildEvent>());
            }
        }

        /// <summary>
        /// For each activity, the moved length is the smallest of its duration, the source cell's
        /// remaining value and the gap left. Example: with a 1h gap, a 3h activity and 2h of
        /// source, the activity is cut to 2h and then to 1h, and 1h moves.
        /// </summary>
        protected void FillWorkingTimeGap(TimesheetExtendedDaySettings dayData, TimeSpan gapToFill,
            TimesheetEventBase<TimeSpan> sourceEvent, TimesheetEventBase<TimeSpan> destinationEvent)
        {
            if (gapToFill <= TimeSpan.Zero) return;

            // ToList takes a snapshot because SplitActivity inserts into the list being filtered.
            // The tail pieces created by splits are not visited in this call and stay under the
            // source type.
            foreach (var activity in dayData.DayActivitiesWithoutRests
                .Where(x => x.SettledByEventType == sourceEvent.GetType()).ToList())
            {
                if (gapToFill <= TimeSpan.Zero) return;

                var activityDuration = activity.Duration;

                // Keeps the source cell from going below zero when an activity is longer than the
                // value left in it.
                if (activityDuration > sourceEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value)
                {
                    SplitActivity(dayData,
                        sourceEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value, activity);
                    activityDuration = activity.Duration;
                }

                if (activityDuration > gapToFill)
                {
                    SplitActivity(dayData, gapToFill, activity);
                    activityDuration = activity.Duration;
                }

                sourceEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value -= activityDuration;
                destinationEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value += activityDuration;
                // Re-tagging the activity stops a later pass over the same source type from moving
                // it again.
                activity.SettledByEventType = destinationEvent.GetType();
                activity.IsWorkingTimeActivity = true;
                gapToFill -= activityDuration;
            }
        }

        /// <summary>
        /// Shortens the activity to the given length and inserts the remainder right after it,
        /// keeping the list in time order. The copy is made before EndTime is cut and then starts
        /// where the shortened activity now ends.
        /// </summary>
        private void SplitActivity(TimesheetExtendedDaySettings dayData,
            TimeSpan gapToFill, TimesheetCalculatorDriverActivity activityToSplit)
        {
            var indexOfActivity = dayData.DayActivitiesWithoutRests.IndexOf(activityToSplit);
            var newActivity = activityToSplit.Clone();

            activityToSplit.EndTime = activityToSplit.StartTime + gapToFill;
            newActivity.StartTime = activityToSplit.EndTime;
            dayData.InsertDayActivity(indexOfActivity + 1, newActivity);
        }
    }
}
