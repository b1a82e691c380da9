/*
 * Applies the returns of overtime and duty hours that a user assigned to a given day, on days
 * covered by a contract that is not civil-law or self-employment. The day's schedule minus its
 * work time is the room for returned time. 100% overtime, then 50% overtime, then 100% duty use up
 * that room in turn, each getting what the previous one left. Each user-set return dated on this
 * day, from this month's part or any earlier one, is capped first by the overtime recorded on its
 * source date and then by the remaining room. It is then moved from the overtime event into the
 * returned event, and the credited time is added to this day's free-time event.
 */
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using static ObvoRa.DataModel.Timesheet.TimesheetEvents.ReturnedOvertime;
using System;
using System.Linq;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class ReturnUserSelectedOverhoursCalculator : TimesheetDayBasedCalculatorBase
    {
        private readonly DataModel.Models.Drivers.Interfaces.IDriverContractReaderModel _contractReader;

        public ReturnUserSelectedOverhoursCalculator(DataModel.Models.Drivers.Interfaces.IDriverContractReaderModel contractReader)
        {
            _contractReader = contractReader;
        }

        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            // Days with no active contract, or whose contract is civil-law or self-employment, get
            // no returned time.
            var contract = _contractReader.FindActiveContract(dayData.DayDate);
            if (contract == null || contract.Type.IsCivilLawAgreementOrSelfEmployment())
                return false;

            return true;
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            var scheduleValue = timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>().TimesheetDateToValue[dayData.DayDate].CellValue.Value;
            var workTimeValue = timesheetPart.GetEvent<WorkTimeTimesheetEvent>().TimesheetDateToValue[dayData.DayDate].CellValue.Value;

            // Room for returns: with 8h scheduled and 5h worked it is 3h.
            var leftTime = scheduleValue - workTimeValue;

            // Each call gives back the room it left, and that room is passed to the next call, so
            // the order of these calls decides which kind is returned first.
            leftTime = ReturnUserSelectedOverhours<ReturnedOvertime100TimesheetEvent, Overtime100TimesheetChildEvent, FreeTimeForOvertimeTimesheetEvent>(
                timesheetPart, OverhoursType.Overhours100, leftTime, configuration, dayData);
            leftTime = ReturnUserSelectedOverhours<ReturnedOvertime50TimesheetEvent, Overtime50TimesheetChildEvent, FreeTimeForOvertimeTimesheetEvent>(
                timesheetPart, OverhoursType.Overhours100, leftTime, configuration, dayData);
            ReturnUserSelectedOverhours<ReturnedDuty100TimesheetEvent, Duty100TimesheetEvent, FreeTimeForDutyTimesheetEvent>(
                timesheetPart, OverhoursType.Duty100, leftTime, configuration, dayData);
        }

        private TimeSpan ReturnUserSelectedOverhours<TReturned, TOvertime, TFreeTime>(TimesheetPartModel timesheetPart, OverhoursType type, TimeSpan availableTime, TimesheetConfiguration configuration, TimesheetExtendedDaySettings dayData)
            where TReturned : TimesheetEventBase<TimeSpan>, IReturnedOvertimeDetails
            where TOvertime : TimesheetEventBase<TimeSpan>
            where TFreeTime : TimesheetEventBase<TimeSpan>
        {
            // Scans this part and every part of an earlier month, in the order the timesheet holds
            // them.
            foreach (var prevTimesheetPart in timesheetPart.Timesheet.TimesheetParts.Where(x => x.MonthFirstDay <= timesheetPart.MonthFirstDay))
            {
                var returnedOvertimeEvent = prevTimesheetPart.GetEvent<TReturned>();

                // Only returns set by the user and dated on the day being processed are applied.
                foreach (var item in returnedOvertimeEvent.ReturnedOvertime.GetReturnedOvertimeDetails().Where(x => x.IsSetByUser && x.ReturnedDate == dayData.DayDate))
                {
                    // A return cannot exceed the overtime still recorded on its source date; the
                    // item itself is lowered to that amount.
                    if (item.ReturnedOvertimeValue > prevTimesheetPart.GetEvent<TOvertime>().TimesheetDateToValue[item.OvertimeDate].CellValue.Value)
                        item.ReturnedOvertimeValue = prevTimesheetPart.GetEvent<TOvertime>().TimesheetDateToValue[item.OvertimeDate].CellValue.Value;

                    
                    var timeToReturn = GetTimeToReturn(item.ReturnedOvertimeValue, type, configuration, dayData);
                    // If the credit does not fit the room, the returned overtime is shrunk to what
                    // fits and the credit is recomputed from it. For example, on an Xb day 3h of
                    // room allows 2h of overtime, which is worth 3h.
                    if (timeToReturn > availableTime)
                    {
                        item.ReturnedOvertimeValue = GetReturningValue(availableTime, type, configuration, dayData);
                        timeToReturn = GetTimeToReturn(item.ReturnedOvertimeValue, type, configuration, dayData);
                    }

                    // Overtime leaves the source part's cell on its own date and the returned
                    // event gains the same amount there, while the credit goes to this part's
                    // processed day.
                    prevTimesheetPart.GetEvent<TOvertime>().TimesheetDateToValue[item.OvertimeDate].CellValue.Value -= item.ReturnedOvertimeValue;
                    prevTimesheetPart.GetEvent<TReturned>().TimesheetDateToValue[item.OvertimeDate].CellValue.Value += item.ReturnedOvertimeValue;
                    timesheetPart.GetEvent<TFreeTime>().TimesheetDateToValue[dayData.DayDate].CellValue.Value += timeToReturn;
                    availableTime -= timeToReturn;
 
                }
                returnedOvertimeEvent.ReturnedOvertime.ClearEmptySetByUserValues();
            }

            // The room still unused, handed to the next kind of return.
            return availableTime;
        }

        /// <summary>
        /// Credit for returned overtime: the overtime times the reduce rate, to minute precision,
        /// floored to the configured rounding when all events are rounded. For example, 2h at rate
        /// 1.5 gives 3h.
        /// </summary>
        private TimeSpan GetTimeToReturn(TimeSpan overtimeToReturn, OverhoursType type, TimesheetConfiguration timesheetConfiguration, TimesheetExtendedDaySettings dayData)
        {
            var calculatedTime = (overtimeToReturn.MultiplyBy(GetReduceRate(type, dayData))).GetTimeSpanInMinutesPrecision(true);
            if (timesheetConfiguration.RoundAllTimesheetEvents)
                calculatedTime = calculatedTime.RoundToFloor(timesheetConfiguration.CalculationRounding);
            return calculatedTime;
        }

        /// <summary>
        /// Inverse of GetTimeToReturn, giving how much overtime a given room allows: the room
        /// divided by the rate, for example 3h / 1.5 = 2h.
        /// </summary>
        private TimeSpan GetReturningValue(TimeSpan availableTimeToReturn, OverhoursType type, TimesheetConfiguration timesheetConfiguration, TimesheetExtendedDaySettings dayData)
        {
            var calculatedTime = (availableTimeToReturn.DivideBy(GetReduceRate(type, dayData))).GetTimeSpanInMinutesPrecision(false);
            if (timesheetConfiguration.RoundAllTimesheetEvents)
                calculatedTime = calculatedTime.RoundToFloor(timesheetConfiguration.CalculationRounding);
            return calculatedTime;
        }
        
        /// <summary>
        /// Rate 1.5 applies only to overtime, not duty, returned on a day of type Xb; every other
        /// case uses 1.0.
        /// </summary>
        private decimal GetReduceRate(OverhoursType type, TimesheetExtendedDaySettings dayData)
        {
            if (type == OverhoursType.Duty100 || dayData.DayType != Containers.Driver.DriverDayType.Xb)
                return 1.0m;

            return 1.5m;
        }
    }
}
