/*
 * Assigns a day type to days with an active contract whose type is still None and whose type was
 * not changed by a source other than None or Collection. The type is derived from the day's
 * planned, work and duty values. A day with time in any of them is P. A day with none of that time
 * is U when SetLeaveForWorkingDaysWithNoWork is on and the day is a working day, and W otherwise.
 * Days without an active contract get NoContract through SetDefaultValue.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using System;
using System.Linq;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetSetDayTypesCalculator : TimesheetDayBasedCalculatorBase
    {
        private readonly IDriverContractReaderModel _contractReader;

        public TimesheetSetDayTypesCalculator(IDriverContractReaderModel contractReader)
        {
            _contractReader = contractReader;
        }
        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            if (_contractReader.FindActiveContract(dayData.DayDate) is null)
            {
                return false;
            }

            // Day types already set, or changed by any other source, are kept as they are.
            if ((dayData.TypeModificationSource != TimesheetDayChange.None && dayData.TypeModificationSource != TimesheetDayChange.Collection) || dayData.DayType != DriverDayType.None)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Public so a day can be retyped directly, bypassing ShouldProcessDay. A null timesheet
        /// part leaves the day unchanged.
        /// </summary>
        public void SetDayType(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            if (timesheetPart is null)
            {
                return;
            }

            WorkTimeTimesheetEvent workTimeEvent = timesheetPart.GetEvent<WorkTimeTimesheetEvent>();
            Duty100TimesheetEvent duty100TimesheetEvent = timesheetPart.GetEvent<Duty100TimesheetEvent>();
            Duty50TimesheetEvent duty50TimesheetEvent = timesheetPart.GetEvent<Duty50TimesheetEvent>();
            PlannedScheduledWorkTimeTimesheetEvent plannedScheduledWorkTimeEvent = timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>();

            // When the planned event has no values at all, the day is reset to None. Otherwise the
            // lookups below expect an entry for the day's date in each event.
            if (!plannedScheduledWorkTimeEvent.TimesheetDateToValue.Any())
            {
                dayData.DayType = DriverDayType.None;
                return;
            }

            if (plannedScheduledWorkTimeEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value > TimeSpan.Zero
                || workTimeEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value > TimeSpan.Zero
                || duty100TimesheetEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value > TimeSpan.Zero
                || duty50TimesheetEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value > TimeSpan.Zero)
            {
                dayData.DayType = DriverDayType.P;
                // Each branch resets ModificationDate to DateTime.MinValue together with the new
                // type.
                dayData.ModificationDate = DateTime.MinValue;
            }
            else if (configuration.SetLeaveForWorkingDaysWithNoWork && dayData.IsWorkingDay)
            {
                dayData.DayType = DriverDayType.U;
                dayData.ModificationDate = DateTime.MinValue;
            }
            else
            {
                dayData.DayType = DriverDayType.W;
                dayData.ModificationDate = DateTime.MinValue;
            }
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            SetDayType(dayData, timesheetPart, configuration);
        }

        protected override void SetDefaultValue(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            if (_contractReader.FindActiveContract(dayData.DayDate) is null)
            {
                dayData.DayType = DriverDayType.NoContract;
            }
        }
    }
}
