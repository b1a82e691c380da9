/*
 * Computes for each day the work done beyond the actual schedule after overtime, returned overtime
 * and both kinds of free time are taken off. A negative result is cut to zero unless the day's
 * contract is Part. The result is rounded when all events are to be rounded and is written into
 * the work over plan event. A holiday whose returned free day is in the same month is left
 * unchanged. Days without a contract or under civil law or self-employment contracts are excluded.
 */
using System;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    /// <summary>
    /// Algorithm to calculate overtime planned per hour. Timesheet Rule 13.
    /// </summary>
    public class WorkOverPlanCalculator : TimesheetDayBasedCalculatorBase
    {
        private readonly IDriverContractReaderModel _contractReader;

        public WorkOverPlanCalculator(IDriverContractReaderModel contractReader)
        {
            _contractReader = contractReader;
        }
        
        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData,
            TimesheetPartModel timesheetPart)
        {
            var driverContract = _contractReader.FindActiveContract(dayData.DayDate);
            if (driverContract == null || driverContract.Type.IsCivilLawAgreementOrSelfEmployment())
                return false;
            return true;
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData,
            TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            var holildayWorkTimeTimesheetEvent =
                timesheetPart.GetEvent<HolildayWorkTimeTimesheetEvent>();
            
            // When the holiday and its returned free day are in the same month, the method returns
            // before RefreshValue, so the event keeps whatever value it already had for that day.
            if (holildayWorkTimeTimesheetEvent.HolidayDateToReturnedFreeDayDate.ContainsKey(dayData.DayDate))
            {
                if (holildayWorkTimeTimesheetEvent.HolidayDateToReturnedFreeDayDate[dayData.DayDate]
                        .ReturnedFreeDayDate.Month == dayData.DayDate.Month)
                {
                    return;
                }
            }
            
            var overtimeEvent = timesheetPart
                .GetEvent<OvertimeTimesheetEvent>();
            var returnedOvertimeEvent = timesheetPart
                .GetEvent<ReturnedOvertimeTimesheetEvent>();
            var scheduledEvent = timesheetPart.GetEvent<ActualScheduledWorkTimeTimesheetEvent>();
            var workTimeEvent = timesheetPart.GetEvent<WorkTimeTimesheetEvent>();
            var freeTimeForOvertimeTimesheetEvent = timesheetPart.GetEvent<FreeTimeForOvertimeTimesheetEvent>();
            var freeTimeForDutyTimesheetEvent = timesheetPart.GetEvent<FreeTimeForDutyTimesheetEvent>();

            // Example: 10h worked, 1h overtime and 8h scheduled with nothing else gives 1h over
            // plan; 6h worked against 8h scheduled gives -2h.
            var workOverPlanDuration =
                    workTimeEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value -
                    overtimeEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value -
                    returnedOvertimeEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value -
                    scheduledEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value -
                    freeTimeForOvertimeTimesheetEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value -
                    freeTimeForDutyTimesheetEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value
                ;

            var driverContract = _contractReader.FindActiveContract(dayData.DayDate);
            // A negative value is kept only for a Part contract, so continuing the example, -2h
            // survives there and becomes zero for other contracts.
            if (workOverPlanDuration < TimeSpan.Zero)
            {
                 if (driverContract == null ||
                     driverContract.Type != DriverContractEntity.ContractType.Part)
                     workOverPlanDuration = TimeSpan.Zero;
            }

            var workOverPlanEvent = timesheetPart.GetEvent<WorkOverPlanTimesheetEvent>();
            // Rounding comes after the clamp, so a clamped zero goes through the same rounding.
            if (configuration.RoundAllTimesheetEvents)
                workOverPlanDuration = workOverPlanDuration.RoundTo(configuration.CalculationRounding);
            workOverPlanEvent.RefreshValue(dayData, workOverPlanDuration);
        }

        /// <summary>
        /// Sets the work over plan value for the given day to zero through RefreshValue.
        /// </summary>
        protected override void SetDefaultValue(TimesheetExtendedDaySettings dayData,
            TimesheetPartModel timesheetPart)
        {
            timesheetPart.GetEvent<WorkOverPlanTimesheetEvent>().RefreshValue(dayData, TimeSpan.Zero);
        }
    }
}
