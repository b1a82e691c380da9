/*
 * Gives back each day's overtime from the source event as free time on later days and records what
 * was returned in the destination event. BeforeProcessing clears automatic postponements and then
 * returns overtime postponed in earlier parts into the current part. ProcessDay then returns each
 * day's overtime within the same part and postpones any remainder. Every return lowers the source
 * cell and raises the destination cell by the same amount. It also adds rate-converted hours to
 * the free-time event and may relabel the receiving day. Derived classes adjust rates, switches
 * and the target event through the virtual hooks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using static ObvoRa.DataModel.Timesheet.TimesheetEvents.OvertimeDetails;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetOvertimeReturner<TSourceEventType, TDestinationEventType> : TimesheetDayBasedCalculatorBase
        where TSourceEventType : TimesheetEventBase<TimeSpan>, IOvertimeDetails
        where TDestinationEventType : TimesheetEventBase<TimeSpan>, IReturnedOvertimeDetails
    {
        private readonly IDriverContractReaderModel _contractReader;

        /// <summary>
        /// These are instance state. SetDefaultParameters switches them to 1 and Xw when overhours
        /// are at the request, and nothing in this class sets them back afterwards.
        /// </summary>
        protected decimal OvertimeReduceRate = DefaultOvertimeReduceRate;
        protected DriverDayType ReturnedDayType = DriverDayType.Xb;

        public const decimal DefaultOvertimeReduceRate = 1.5M;
        public const decimal AtRequestOvertimeReduceRate = 1M;

        public TimesheetOvertimeReturner(IDriverContractReaderModel contractReader)
        {
            this._contractReader = contractReader;
        }

        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            var activeContract = _contractReader.FindActiveContract(dayData.DayDate);
            // Days with no active contract, or with a civil law agreement or self-employment
            // contract, are neither returned nor postponed.
            if (activeContract == null || activeContract.Type.IsCivilLawAgreementOrSelfEmployment()) return false;
            
            return true;
        }

        protected virtual void SetDefaultParameters(TimesheetConfiguration configuration)
        {
            if (configuration.OverhoursAtTheRequest)
            {
                OvertimeReduceRate = AtRequestOvertimeReduceRate;
                ReturnedDayType = DriverDayType.Xw;
            }
        }

        protected virtual bool RecompenseOverhours(TimesheetConfiguration configuration)
        {
            return configuration.RecompenseOverhours;
        }

        protected virtual bool PostoponeNotReturnedOverhours(TimesheetConfiguration configuration)
        {
            return configuration.PostponeNotReturnedOverhours;
        }

        protected override void BeforeProcessing(TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            // With returning disabled, no postponements are cleared, no rates are set and no
            // earlier overtime is returned.
            if (!RecompenseOverhours(configuration)) return;
            SetDefaultParameters(configuration);

            
            var overhoursEvent = timesheetPart.GetEvent<TSourceEventType>();
            // Automatic postponements in this part are cleared so that ProcessDay can decide them
            // again, while user-set ones stay. ToList takes a snapshot before the loop clears
            // entries.
            foreach (var postponedOvertimeDetails in overhoursEvent.OvertimeDetails.GetPostponedOvertimeDetails().Where(x => !x.IsSetByUser).ToList())
            {
                overhoursEvent.OvertimeDetails.ClearPostponeOvertimeForDate(postponedOvertimeDetails.OvertimeDay);
            }
            // This runs before any day of the part is processed, so overtime postponed in earlier
            // parts gets first claim on this part's free hours.
            TryReturnPostponedOvertime(timesheetPart.Timesheet, timesheetPart, configuration);
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            // The order matters: the day's overtime is returned first, so only what is left can be
            // marked as postponed.
            ReturnDayOverhoursInTimesheetPart(dayData, timesheetPart, configuration);
            PostponeNotReturnedOverhours(dayData, timesheetPart, configuration);
        }

        private void PostponeNotReturnedOverhours(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            // Only its own switch controls this step, so postponing can happen even when
            // RecompenseOverhours is false.
            if (!PostoponeNotReturnedOverhours(configuration)) return;

            var overhoursEvent = timesheetPart.GetEvent<TSourceEventType>();
            // A day is marked only when overtime remains and no postponement already exists for
            // it.
            if (overhoursEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value > new TimeSpan() &&
                !overhoursEvent.OvertimeDetails.IsOvertimePostponedForDay(dayData.DayDate))
            {
                overhoursEvent.OvertimeDetails.SetPostponeOvertimeForDate(dayData.DayDate, false);
            }
        }

        private void ReturnDayOverhoursInTimesheetPart(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            if (!RecompenseOverhours(configuration)) return;

            var overhoursEvent = timesheetPart.GetEvent<TSourceEventType>();
            var returnedOvertimeEvent = timesheetPart.GetEvent<TDestinationEventType>();

            // Postponed days are skipped here. TryReturnPostponedOvertime handles them when a
            // later part is processed.
            if (overhoursEvent.OvertimeDetails.IsOvertimePostponedForDay(dayData.DayDate))
                return;

            TryReturnOvertime(overhoursEvent, returnedOvertimeEvent, dayData.DayDate, timesheetPart, configuration);
        }

        /// <summary>
        /// Parts whose month starts on or after the current part's are skipped. For each postponed
        /// day in an earlier part, it tries to return that day's overtime into the current part.
        /// </summary>
        private void TryReturnPostponedOvertime(TimesheetModel timesheetModel, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            foreach (var curTimesheetPart in timesheetModel.TimesheetParts.ToList())
            {
                if (curTimesheetPart.MonthFirstDay >= timesheetPart.MonthFirstDay) continue;

                var overtimeToReduceEvent = curTimesheetPart.GetEvent<TSourceEventType>();
                var returnedOvertimeEvent = curTimesheetPart.GetEvent<TDestinationEventType>();

                //for each day that is postposed
                foreach (var postponedOvertimeDetails in overtimeToReduceEvent.OvertimeDetails.GetPostponedOvertimeDetails())
                {
                    TryReturnOvertime(overtimeToReduceEvent, returnedOvertimeEvent, postponedOvertimeDetails.OvertimeDay, timesheetPart, configuration);
                }
            }
        }

        /// <summary>
        /// ReturnOvertime gets the day's overtime and gives back what it could not place. The
        /// difference is the returned amount. Example: 3h in the source cell with 1h left over
        /// leaves the source cell at 1h and adds 2h to the destination cell.
        /// </summary>
        private void TryReturnOvertime(TSourceEventType overtimeToReduceEvent, TDestinationEventType returnedOvertimeToRefresh,
            DateTime overtimeToReturnDate, TimesheetPartModel timesheetPartToReturn, TimesheetConfiguration configuration)
        {
            var overtimeToReturnCell = overtimeToReduceEvent.TimesheetDateToValue[overtimeToReturnDate];
            if (overtimeToReturnCell.CellValue.Value == TimeSpan.Zero) return;

            var overtimeToReturn = overtimeToReturnCell.CellValue.Value;

            // Candidates are the target part's days after the overtime date. Days of type Xb, Xw
            // or Xd whose TypeModificationSource is not 0 come first, because true sorts before
            // false in descending order. Each group is then taken in date order.
            var daysToReturn = timesheetPartToReturn.TimesheetPartDays
                .Where(x => x.DayDate > overtimeToReturnDate)
                .OrderByDescending(x => (x.DayType == DriverDayType.Xb || x.DayType == DriverDayType.Xw || x.DayType == DriverDayType.Xd) && x.TypeModificationSource != 0).ThenBy(x => x.DayDate)
                .ToList();
            
            var currentContract = _contractReader.FindActiveMainContract(overtimeToReturnCell.DaySettings.DayDate);
            // Without a main contract on the overtime date, nothing is returned and no cell
            // changes.
            if (currentContract == null) return;

            overtimeToReturn = ReturnOvertime(daysToReturn, overtimeToReturn, overtimeToReturnDate, returnedOvertimeToRefresh, timesheetPartToReturn, configuration, currentContract);

            //decrease already returned hours
            var availableOvertimeToReturn = overtimeToReduceEvent.TimesheetDateToValue[overtimeToReturnDate].CellValue.Value - overtimeToReturn;
            overtimeToReduceEvent.TimesheetDateToValue[overtimeToReturnDate].CellValue.Value = overtimeToReturn;
            returnedOvertimeToRefresh.TimesheetDateToValue[overtimeToReturnDate].CellValue.Value += availableOvertimeToReturn;
            // This is set whenever an attempt gets this far, even if nothing was placed.
            returnedOvertimeToRefresh.IsModifiedByPreviousPart = true;
        }

        protected virtual TimesheetEventBase<TimeSpan> GetFreeTimeEvent(TimesheetPartModel timesheetPart)
        {
            return timesheetPart.GetEvent<FreeTimeForOvertimeTimesheetEvent>();
        }

        /// <summary>
        /// Goes through the candidate days in order. It does not stop when the overtime reaches
        /// zero, but later days then yield zero and are skipped. The free-time event gets the
        /// returned value times the day's rate, while the remaining overtime drops by the
        /// unconverted value. Example at rate 1.5: 2h of overtime on a day with 3h free adds 3h of
        /// free time and uses up the 2h.
        /// </summary>
        private TimeSpan ReturnOvertime(List<TimesheetExtendedDaySettings> daysToReturn, TimeSpan overtimeToReturn, DateTime overtimeToReturnDate, 
            TDestinationEventType returnedOvertimeToRefresh, TimesheetPartModel timesheetPartToReturn, TimesheetConfiguration configuration, DriverContract activeContract)
        {
            var freeTimeOvertimeEvent = GetFreeTimeEvent(timesheetPartToReturn);

            foreach (var dayToReturn in daysToReturn)
            {
                if (!CheckDayToReturn(dayToReturn, configuration)) continue;

                // Days outside the contract's dates are skipped.
                if (!activeContract.CheckContractDatesForDay(dayToReturn.DayDate)) continue;

                var availableTimeToReturn = GetAvailableTimeToReturnForDay(dayToReturn, overtimeToReturn, timesheetPartToReturn, configuration);

                if (availableTimeToReturn <= TimeSpan.Zero) continue;

                var returningValue = GetReturningValue(dayToReturn, availableTimeToReturn, configuration);

                if (returningValue <= TimeSpan.Zero) continue;

                overtimeToReturn -= returningValue;

                // The credit is rounded down to the calculation step when RoundAllTimesheetEvents
                // is set, like the two earlier conversions.
                var returningValueAddition = returningValue.MultiplyBy(GetReduceRate(dayToReturn)).GetTimeSpanInMinutesPrecision(true);
                if (configuration.RoundAllTimesheetEvents)
                {
                    returningValueAddition = returningValueAddition.RoundToFloor(configuration.CalculationRounding);
                }

                freeTimeOvertimeEvent.TimesheetDateToValue[dayToReturn.DayDate].CellValue.Value += returningValueAddition;

                SetNewDayType(dayToReturn);

                // Stores, in source units, how much of the overtime date's overtime this day
                // received.
                returnedOvertimeToRefresh.ReturnedOvertime.StoreOvertimeReturnDate(overtimeToReturnDate, dayToReturn.DayDate, returningValue, false);
            }
            return overtimeToReturn;
        }

      
        /// <summary>
        /// Only days changed by the user or already of type Xd get ReturnedDayType, and all others
        /// keep their type.
        /// </summary>
        protected virtual void SetNewDayType(TimesheetExtendedDaySettings dayToReturn)
        {
            if(dayToReturn.TypeModificationSource == TimesheetDayChange.ByUser || dayToReturn.DayType == DriverDayType.Xd)
                dayToReturn.DayType = ReturnedDayType;
        }

        /// <summary>
        /// Working day types, Xb, Xw, Xd and None are accepted, and any other day type cannot
        /// receive returned overtime.
        /// </summary>
        private bool CheckDayToReturn(TimesheetExtendedDaySettings dayToReturn, TimesheetConfiguration configuration)
        {
            if (!dayToReturn.DayType.IsWorkingDayType() && dayToReturn.DayType != DriverDayType.Xb && 
                dayToReturn.DayType != DriverDayType.Xw && dayToReturn.DayType != DriverDayType.Xd && dayToReturn.DayType != DriverDayType.None) 
                    return false;

            return true;
        }

        /// <summary>
        /// Free hours are the planned time minus work, minus free time already credited in
        /// FreeTimeForOvertimeTimesheetEvent (read directly, not through GetFreeTimeEvent), minus
        /// free time for duty. The overtime is scaled by the day's rate, and the smaller of the two
        /// is returned. Example at rate 1.5: 8h planned and 6h worked leave 2h free, and 2h of
        /// overtime scales to 3h, so 2h is available.
        /// </summary>
        private TimeSpan GetAvailableTimeToReturnForDay(TimesheetExtendedDaySettings dayToReturn, TimeSpan overtimeToReturn,
            TimesheetPartModel timesheetPartToReturn, TimesheetConfiguration configuration)
        {
            var returnedOvertimeEvent = timesheetPartToReturn.GetEvent<FreeTimeForOvertimeTimesheetEvent>();
            var freeTimeDutyEvent = timesheetPartToReturn.GetEvent<FreeTimeForDutyTimesheetEvent>();
            var plannedWorkTimeEvent = timesheetPartToReturn.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>();
            var workTimeEvent = timesheetPartToReturn.GetEvent<WorkTimeTimesheetEvent>();

            var plannedWorkTime = plannedWorkTimeEvent.TimesheetDateToValue[dayToReturn.DayDate].CellValue.Value;
            var workTime = workTimeEvent.TimesheetDateToValue[dayToReturn.DayDate].CellValue.Value;
            var returnedTime = returnedOvertimeEvent.TimesheetDateToValue[dayToReturn.DayDate].CellValue.Value;
            var freeTime = freeTimeDutyEvent.TimesheetDateToValue[dayToReturn.DayDate].CellValue.Value;
            var freeHours = plannedWorkTime - workTime - returnedTime - freeTime;

            if (freeHours <= TimeSpan.Zero) return TimeSpan.Zero;

            var recomputedOvertime = overtimeToReturn.MultiplyBy(GetReduceRate(dayToReturn)).GetTimeSpanInMinutesPrecision(true);
            if (configuration.RoundAllTimesheetEvents)
            {
                recomputedOvertime = recomputedOvertime.RoundToFloor(configuration.CalculationRounding);
            }

            var availableTimeToReturn = freeHours;
            if (availableTimeToReturn > recomputedOvertime)
                availableTimeToReturn = recomputedOvertime;

            return availableTimeToReturn;
        }

        private TimeSpan GetReturningValue(TimesheetExtendedDaySettings dayToReturn, TimeSpan availableTimeToReturn, TimesheetConfiguration configuration)
        {
            // Converts free hours back into source overtime, so 2h available at rate 1.5 gives
            // 1h20.
            var returningValue = availableTimeToReturn.DivideBy(GetReduceRate(dayToReturn)).GetTimeSpanInMinutesPrecision(false);
            if (configuration.RoundAllTimesheetEvents)
            {
                returningValue = returningValue.RoundToFloor(configuration.CalculationRounding);;
            }

            return returningValue;
        }

        /// <summary>
        /// A day whose type was not set by the user gets a rate fixed by its type: 1.5 for Xb and 1
        /// for Xw. User-set days and all other types use OvertimeReduceRate.
        /// </summary>
        protected virtual decimal GetReduceRate(TimesheetExtendedDaySettings dayToReturn)
        {
            if (dayToReturn.TypeModificationSource != TimesheetDayChange.ByUser)
            {
                if (dayToReturn.DayType == DriverDayType.Xb)
                    return 1.5M;

                if (dayToReturn.DayType == DriverDayType.Xw)
                    return 1M;
            }

            return OvertimeReduceRate;
        }
    }
}
