/*
 * Totals a driver's unsettled work activities for each calendar day into the work timesheet event.
 * Days are processed only when they have non-rest activities and the driver has a contract active
 * on that date; otherwise the event gets a zero default. Each counted activity is then marked as
 * settled and as working time.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using System.Collections.Generic;
using ObvoRa.DataModel.Timesheet.Models;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetOtherWorkCalculator : TimesheetDayBasedCalculatorBase
    {
        private readonly IDriverContractReaderModel _contractReader;

        public TimesheetOtherWorkCalculator(IDriverContractReaderModel contractReader)
        {
            _contractReader = contractReader;
        }

        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            // A missing activity list or no contract active on the day date means the day is not
            // processed.
            if (dayData.DayActivitiesWithoutRests == null)
                return false;
            if (_contractReader.FindActiveContract(dayData.DayDate) == null)
                return false;

            return true;
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            WorkTimesheetChildEvent workEvent = timesheetPart.GetEvent<WorkTimesheetChildEvent>();
            // Only work activities not yet claimed by any event are taken, so activities settled
            // earlier are not counted twice.
            List<TimesheetCalculatorDriverActivity> workActivity = dayData.DayActivitiesWithoutRests
                .Where(i => i.Type == DriverActivity.ActivityTypes.Work && i.SettledByEventType == null).ToList();

            TimeSpan workTime = new TimeSpan(workActivity.Sum(i => i.Duration.Ticks));
            // Adds to a value already stored for the date. For example, work activities of 1h and
            // 30min with 2h already stored give 3h30.
            if (workEvent.TimesheetDateToValue.ContainsKey(dayData.DayDate))
                workTime += workEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value;

            workEvent.RefreshValue(dayData, workTime);

            // Marking the activities as settled keeps them out of the null filter above on any
            // later pass.
            workActivity.ForEach(x => x.SettledByEventType = workEvent.GetType());
            workActivity.ForEach(x => x.IsWorkingTimeActivity = true);
        }

        protected override void SetDefaultValue(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            // Writes zero work time for the day.
            timesheetPart.GetEvent<WorkTimesheetChildEvent>().RefreshValue(dayData, TimeSpan.Zero);
        }
    }
}
