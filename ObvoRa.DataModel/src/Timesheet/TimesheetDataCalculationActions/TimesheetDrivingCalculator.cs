/*
 * Totals a day's driving time into the driving child event of a timesheet part. For each day that
 * has a non-rest activity list and a contract active on that date, ProcessDay sums the durations
 * of driving activities not yet settled by another event. It marks them as settled by this event
 * and as working time, adds any value already stored for that date, and refreshes the event with
 * the result. SetDefaultValue writes a zero duration instead.
 */
using System;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Models.Activities;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetDrivingCalculator : TimesheetDayBasedCalculatorBase
    {
        private readonly IDriverContractReaderModel _contractReader;

        public TimesheetDrivingCalculator(IDriverContractReaderModel contractReader)
        {
            _contractReader = contractReader;
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            DrivingTimesheetChildEvent drivingChildEvent = timesheetPart.GetEvent<DrivingTimesheetChildEvent>();

            // Activities that already carry a SettledByEventType are skipped, so each activity is
            // counted by one event only; rests are already left out of the source list.
            var dayActivities = dayData.DayActivitiesWithoutRests.Where(i =>
                i.Type == DriverActivity.ActivityTypes.Driving 
                && i.SettledByEventType == null).ToList();

            // Example: unsettled driving of 2 h and 1 h 30 min sums to 3 h 30 min, and with 30 min
            // already in the cell for this date the event receives 4 h.
            TimeSpan timesheetScheduleTimesheetParameter = new TimeSpan(dayActivities.Sum(i => i.Duration.Ticks));

            // The sum is taken before the marking, and the marking keeps these activities out of
            // any later pass that filters on an unset SettledByEventType.
            dayActivities.ForEach(x => x.SettledByEventType = drivingChildEvent.GetType());
            dayActivities.ForEach(x => x.IsWorkingTimeActivity = true);

            if (drivingChildEvent.TimesheetDateToValue.ContainsKey(dayData.DayDate))
            {
                timesheetScheduleTimesheetParameter += drivingChildEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value;
            }

            drivingChildEvent.RefreshValue(dayData, timesheetScheduleTimesheetParameter);
        }

        /// <summary>
        /// Days with no non-rest activity list, or with no contract active on that date, are not
        /// processed.
        /// </summary>
        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            if (dayData.DayActivitiesWithoutRests == null)
            {
                return false;
            }
            if (_contractReader.FindActiveContract(dayData.DayDate) == null)
            {
                return false;
            }
            return true;
        }

        protected override void SetDefaultValue(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            timesheetPart.GetEvent<DrivingTimesheetChildEvent>().RefreshValue(dayData, new TimeSpan());
        }
    }
}
