/*
 * Marks a day's status cell with a localized inactive-vehicle text. This happens on a day with an
 * active driver contract when any driving, work or availability activity that was not entered
 * manually used a vehicle whose identification id is in the given set. BeforeProcessing clears the
 * remembered end of the previous day, so each run starts without it. ProcessDay then stretches
 * each day's window back to that end, so activities in gaps between day windows are still checked.
 * SetDefaultValue writes an empty status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;
using Resources = ObvoRa.Localization.Properties.Resources;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class InactiveVehiclesToStatusCalculator : TimesheetDayBasedCalculatorBase
    {
        private readonly IDriverContractReaderModel _contractReader;
        private readonly HashSet<int> _inactiveVehiclesIdentificationIds;
        /// <summary>
        /// End of the last processed day's window, which is the unadjusted start plus one day; null
        /// before the first day of a run.
        /// </summary>
        private DateTime? _previousDayEndTime;

        public InactiveVehiclesToStatusCalculator(IDriverContractReaderModel contractReader,
            HashSet<int> inactiveVehiclesIdentificationIds)
        {
            _contractReader = contractReader;
            _inactiveVehiclesIdentificationIds = inactiveVehiclesIdentificationIds;
        }

        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData,
            TimesheetPartModel timesheetPart)
        {
            var dayContract = _contractReader.FindActiveContract(dayData.DayDate);
            if (dayContract == null)
                return false;
            return true;
        }

        protected override void BeforeProcessing(TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            _previousDayEndTime = null;
        }

        protected override void SetDefaultValue(TimesheetExtendedDaySettings dayData,
            TimesheetPartModel timesheetPart)
        {
            timesheetPart.GetEvent<StatusTimesheetEvent>().RefreshValue(dayData, String.Empty);
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart,
            TimesheetConfiguration configuration)
        {
            DateTime date = dayData.DayStartDate ?? dayData.DayDate.ConvertToUniversalTime();
            DateTime endDate = date.AddDays(1);
            // Example: the previous window ended 22:00 on the 3rd and this day starts 06:00 on the
            // 4th, so the search runs from 22:00 on the 3rd to 06:00 on the 5th.
            if (_previousDayEndTime.HasValue && date > _previousDayEndTime)
                date = _previousDayEndTime.Value;
            _previousDayEndTime = endDate;
            var vehicleActivities = ActivitiesInPeriod.SortedListGetEventsBetweenCovering(date, endDate)
                .Where(x => !x.ManualEntry &&
                            (x.Type == DriverActivity.ActivityTypes.Driving ||
                             x.Type == DriverActivity.ActivityTypes.Work ||
                             x.Type == DriverActivity.ActivityTypes.Availability)).ToList();
            // Deferred filter; Any below stops at the first activity whose vehicle id is in the
            // set.
            var activitiesWithVehicles = vehicleActivities.Where(x =>
                _inactiveVehiclesIdentificationIds.Contains(x.VehicleIdentificationId));
            timesheetPart.GetEvent<StatusTimesheetEvent>().RefreshValue(
                dayData,
                activitiesWithVehicles.Any() ? Resources.TimesheetWithInactiveVehicles : string.Empty);
        }
    }
}
