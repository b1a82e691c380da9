/*
 * Builds the day's work time periods by merging activities that follow each other without a gap.
 * It then marks periods as regular work time until the day's planned schedule is used up. The
 * period that crosses the schedule is split: its first part is marked regular and the rest is
 * inserted after it unmarked. Later periods are left unmarked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class WorkTimePeriodsCalculator : TimesheetDayBasedCalculatorBase
    {
        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            // The list is rebuilt from scratch each time the day is processed.
            dayData.WorkTimePeriods = new List<WorkTimePeriod>();

            var scheduleValue = timesheetPart.GetEvent<TimesheetEvents.PlannedScheduledWorkTimeTimesheetEvent>().TimesheetDateToValue[dayData.DayDate].CellValue.Value;

            TimesheetCalculatorDriverActivity previousOccurence = null;

            foreach (var timesheetCalculatorDriverActivity in dayData.WorkingDayActivities)
            {
                if (previousOccurence == null)
                {
                    previousOccurence = timesheetCalculatorDriverActivity;
                    dayData.WorkTimePeriods.Add(new WorkTimePeriod() {WorkTimeStart = previousOccurence.StartTime});
                    continue;
                }

                // Activities are merged only when the next one starts exactly where the previous
                // one ended; any gap starts a new period.
                if (previousOccurence.EndTime == timesheetCalculatorDriverActivity.StartTime)
                {
                    previousOccurence = timesheetCalculatorDriverActivity;
                    continue;
                }

                dayData.WorkTimePeriods.Last().WorkTimeEnd = previousOccurence.EndTime;

                previousOccurence = timesheetCalculatorDriverActivity;
                dayData.WorkTimePeriods.Add(new WorkTimePeriod() {WorkTimeStart = previousOccurence.StartTime});
            }


            // Closes the last open period; with no activities the list stays empty.
            if (previousOccurence != null)
                dayData.WorkTimePeriods.Last().WorkTimeEnd = previousOccurence.EndTime;

            var overTimeSum = new TimeSpan();

            // Iterates over a copy because a split inserts into the list.
            foreach (var period in dayData.WorkTimePeriods.ToList())
            {
                // For example, take periods 6:00–10:00 and 11:00–14:00 with a 5h schedule. The
                // first is regular (4h), and the second splits into 11:00–12:00, regular, and
                // 12:00–14:00, unmarked.
                if (overTimeSum + period.Duration > scheduleValue)
                {
                    var remainingTimeSpan = scheduleValue - overTimeSum;

                    var newWorkTimePeriod = new WorkTimePeriod()
                    {
                        WorkTimeStart = period.WorkTimeStart + remainingTimeSpan,
                        WorkTimeEnd = period.WorkTimeEnd,
                    };

                    period.WorkTimeEnd = newWorkTimePeriod.WorkTimeStart;
                    period.IsRegularWorkTime = true;
                    dayData.WorkTimePeriods.Insert(dayData.WorkTimePeriods.IndexOf(period) + 1, newWorkTimePeriod);
                    break;
                }

                period.IsRegularWorkTime = true;
                overTimeSum += period.Duration;
            }
        }
    }
}
