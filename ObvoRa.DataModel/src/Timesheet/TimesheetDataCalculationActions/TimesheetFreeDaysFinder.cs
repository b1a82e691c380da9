/*
 * Hands out a budget of working hours over the days of the timesheet parts being calculated,
 * writing each day's share into its planned-scheduled-work-time cell. Process first maps every
 * date to its planned cell, then takes the total budget from all part days, then sorts the
 * work-time cells by priority, and finally walks them in that order. In schedule mode the planned
 * values come from the monthly schedule cache instead. Otherwise each eligible day takes up to its
 * own daily hours until the budget runs out, and Sundays the verifier refuses to turn into P get
 * zero.
 */
namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Configuration;
    using Containers.Driver;
    using DataAccess;
    using DataAccess.Entities;
    using Extensions;
    using Interfaces;
    using Models;
    using ObvoRa.DataModel.Models.Drivers.Interfaces;
    using Schedule;
    using TimesheetEvents;
    using Verifiers;
    using Aladdin.HASP.Envelope;

    public class TimesheetFreeDaysFinder : TimesheetDayBasedCalculatorBase
    {
        private readonly IDriverContractReaderModel _contractReader;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly TimesheetScheduleCache _scheduleCache;
        /// <summary>
        /// Maps each date to its planned cell and is shared by Process and ProcessDays; when parts
        /// share a date, the last part's cell wins. ProcessDays indexes it by every work-time date,
        /// so each such date needs a planned cell or a KeyNotFoundException is thrown.
        /// </summary>
        private Dictionary<DateTime, ITimesheetCell<TimeSpan>> _scheduledWorkingTime = new Dictionary<DateTime, ITimesheetCell<TimeSpan>>();
        /// <summary>
        /// Remaining hours to hand out; set in Process and lowered by each day's assigned share in
        /// ProcessDays.
        /// </summary>
        private TimeSpan _workingHoursForTimesheetParts = TimeSpan.Zero;
        private readonly Containers.Driver.Driver _driver;

        public TimesheetFreeDaysFinder(IDriverContractReaderModel contractReader, IUnitOfWorkFactory unitOfWorkFactory, Containers.Driver.Driver driver, TimesheetScheduleCache scheduleCache)
        {
            _contractReader = contractReader;
            _unitOfWorkFactory = unitOfWorkFactory;
            _scheduleCache = scheduleCache;
            _driver = driver;
        }

        /// <summary>
        /// The order matters: the date-to-cell map and the budget must be filled before ProcessDays
        /// writes into and draws from them.
        /// </summary>
        protected override void Process(TimesheetModel timesheet, TimesheetConfiguration configuration)
        {
            CacheScheduledWorkingTime(timesheet, configuration);
            _workingHoursForTimesheetParts = CalculateWorkingHoursForTimesheetParts(timesheet, configuration);
            var orderedDaySettings = GetAllPartsWorkTimeOrderedValues(timesheet, configuration);
            ProcessDays(orderedDaySettings, configuration, timesheet);
        }

        /// <summary>
        /// Gathers the day settings of every part to calculate and lets TimesheetWorkingHours turn
        /// them into one total, which Process uses as the starting budget.
        /// </summary>
        public TimeSpan CalculateWorkingHoursForTimesheetParts(TimesheetModel timesheet, TimesheetConfiguration configuration)
        {
            var days = new List<TimesheetExtendedDaySettings>();
            foreach (var timesheetPart in this.GetPartsToCalculate(timesheet, configuration))
            {
                days.AddRange(timesheetPart.TimesheetPartDays);
            }

            var workingHoursCalc = new TimesheetWorkingHours(this._contractReader, this._unitOfWorkFactory, configuration);
            return workingHoursCalc.GetWorkingHours(days);
        }
        
        private void CacheScheduledWorkingTime(TimesheetModel timesheet, TimesheetConfiguration configuration)
        {
            foreach (var timesheetPart in this.GetPartsToCalculate(timesheet, configuration))
            {
                foreach (var dateToValue in timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>().TimesheetDateToValue)
                {
                    _scheduledWorkingTime[dateToValue.Key] = dateToValue.Value;
                }
            }
        }

        /// <summary>
        /// Collects the work-time cells of all parts and sorts them into the order in which days
        /// receive hours. Boolean keys sorted descending put true first: modified P or returned
        /// free days lead, then Uz, Nn and Np on working days, then free-day types, then
        /// free-day-reducing types that are working days or changed by Other. Next, days not of a
        /// not-working type come first, then working days, then earlier dates. With FitWorkingDays,
        /// cells with more recorded work go ahead of the working-day key.
        /// </summary>
        public IList<ITimesheetCell<TimeSpan>> GetAllPartsWorkTimeOrderedValues(TimesheetModel timesheet, TimesheetConfiguration configuration)
        {
            var result = new List<ITimesheetCell<TimeSpan>>();
            foreach (var timesheetPart in this.GetPartsToCalculate(timesheet, configuration))
            {
                var planedWorkEvent = timesheetPart.GetEvent<WorkTimeTimesheetEvent>();
                result.AddRange(planedWorkEvent.TimesheetDateToValue.Values);
            }

            return !configuration.FitWorkingDays
                ? result.OrderByDescending(x => x.DaySettings.TypeModificationSource != TimesheetDayChange.None && (x.DaySettings.DayType == DriverDayType.P || x.DaySettings.DayType.IsReturnedFreeDay())) 
                    .ThenByDescending(x => (x.DaySettings.DayType == DriverDayType.Uz || x.DaySettings.DayType == DriverDayType.Nn || x.DaySettings.DayType == DriverDayType.Np) && x.DaySettings.IsWorkingDay) 
                    .ThenByDescending(x => x.DaySettings.DayType.IsFreeDayType() && (x.DaySettings.IsWorkingDay || x.DaySettings.TypeModificationSource == TimesheetDayChange.Other))
                    .ThenByDescending(x => x.DaySettings.DayType.IsFreeDayReducingScheduleDayType() && (x.DaySettings.IsWorkingDay || x.DaySettings.TypeModificationSource == TimesheetDayChange.Other))
                    .ThenBy(x => x.DaySettings.DayType.IsNotWorkingDayType())
                    .ThenByDescending(cell => cell.DaySettings.IsWorkingDay)
                    .ThenBy(cell => cell.DaySettings.DayDate).ToList()
                : result.OrderByDescending(x => x.DaySettings.TypeModificationSource != TimesheetDayChange.None && (x.DaySettings.DayType == DriverDayType.P || x.DaySettings.DayType.IsReturnedFreeDay()))
                    .ThenByDescending(x => (x.DaySettings.DayType == DriverDayType.Uz || x.DaySettings.DayType == DriverDayType.Nn || x.DaySettings.DayType == DriverDayType.Np) && x.DaySettings.IsWorkingDay)
                    .ThenByDescending(x => x.DaySettings.DayType.IsFreeDayType() && (x.DaySettings.IsWorkingDay || x.DaySettings.TypeModificationSource == TimesheetDayChange.Other))
                    .ThenByDescending(x => x.DaySettings.DayType.IsFreeDayReducingScheduleDayType() && (x.DaySettings.IsWorkingDay || x.DaySettings.TypeModificationSource == TimesheetDayChange.Other))
                    .ThenBy(x => x.DaySettings.DayType.IsNotWorkingDayType())
                    .ThenByDescending(cell => cell.CellValue.Value).ThenByDescending(cell => cell.DaySettings.IsWorkingDay).ThenBy(cell => cell.DaySettings.DayDate).ToList();
        }

        /// <summary>
        /// Assigns each ordered day its planned time. In schedule mode the share is the day's
        /// schedule time, read by zero-based day-of-month index, and the method returns before any
        /// budget logic. Otherwise days are served in order: with a 20h budget and three eligible
        /// 8h days, the first two get 8h, the third gets 4h, and every later day gets zero and is
        /// marked not scheduled.
        /// </summary>
        [EnvelopeMethodProtectionAttributes(Protect = true, FeatureId = 0, Frequency = default(EnvelopeMethodProtectionFrequency))]
        private void ProcessDays(IList<ITimesheetCell<TimeSpan>> workTimeOrderedValues, TimesheetConfiguration configuration, TimesheetModel timesheet)
        {
            // The verifier is initialised once before the loop; each day that later takes hours is
            // registered with it as a potential P day before its share is set.
            SundayWorkingTimeVerifier sundayWorkingTimeVerifier =
	        new SundayWorkingTimeVerifier(this._unitOfWorkFactory, timesheet, this._driver);
            sundayWorkingTimeVerifier.InitVerifier();

            var workingHoursCalc = new TimesheetWorkingHours(this._contractReader, this._unitOfWorkFactory, configuration);
            if (configuration.ScheduleMode == TimesheetScheduleMode.UseSchedule)
            {
                foreach (var workTimeOrderedValue in workTimeOrderedValues)
                {
                    var schedule = this._scheduleCache.GetScheduleForMonth(workTimeOrderedValue.DaySettings.DayDate);
                    workTimeOrderedValue.DaySettings.IsScheduledWorkingDay = (schedule.DaysSchedule[workTimeOrderedValue.DaySettings.DayDate.Day - 1].DayScheduleTime ?? TimeSpan.Zero) > TimeSpan.Zero;
                    workTimeOrderedValue.DaySettings.DayOrigin = TimesheetDayOrigin.FromSchedule;
                    workTimeOrderedValue.DaySettings.ScheduledWorkTime = schedule.DaysSchedule[workTimeOrderedValue.DaySettings.DayDate.Day - 1].DayScheduleTime ?? TimeSpan.Zero;

                    this._scheduledWorkingTime[workTimeOrderedValue.DaySettings.DayDate].CellValue.Value = workTimeOrderedValue.DaySettings.ScheduledWorkTime;
                    this._workingHoursForTimesheetParts = this._workingHoursForTimesheetParts - this._scheduledWorkingTime[workTimeOrderedValue.DaySettings.DayDate].CellValue.Value;
                }

                return;
            }

            foreach (var workTimeOrderedValue in workTimeOrderedValues)
            {
                // A day takes hours only while budget remains and its contract passes
                // ShouldProcessWorkingHoursForDay; every other day gets zero planned time and
                // IsScheduledWorkingDay false.
                if (this._workingHoursForTimesheetParts > TimeSpan.Zero && this.ShouldProcessWorkingHoursForDay(workTimeOrderedValue.DaySettings))
                {
                    if (this.ShouldForceSundayAsFreeDay(workTimeOrderedValue.DaySettings, sundayWorkingTimeVerifier))
                    {
                        // A Sunday that may not become P gets zero planned time and leaves the
                        // budget untouched, so its hours fall to later days in the order.
                        workTimeOrderedValue.DaySettings.IsFourthWorkingSunday = true;
                        this._scheduledWorkingTime[workTimeOrderedValue.DaySettings.DayDate].CellValue.Value = TimeSpan.Zero;
                    }
                    else
                    {
                        sundayWorkingTimeVerifier.SetPotencialChangeDay(workTimeOrderedValue.DaySettings.DayDate, DriverDayType.P);
                        // The day's own working hours are rounded to the planned-hours step, then
                        // capped by the remaining budget before being written and subtracted.
                        var workTimeForDate = workingHoursCalc.GetDayWorkingHours(workTimeOrderedValue.DaySettings.DayDate).RoundTo(configuration.PlannedHoursRounding);
                        workTimeOrderedValue.DaySettings.IsScheduledWorkingDay = true;
                        this._scheduledWorkingTime[workTimeOrderedValue.DaySettings.DayDate].CellValue.Value = this._workingHoursForTimesheetParts > workTimeForDate ? workTimeForDate : this._workingHoursForTimesheetParts;
                        this._workingHoursForTimesheetParts = this._workingHoursForTimesheetParts - this._scheduledWorkingTime[workTimeOrderedValue.DaySettings.DayDate].CellValue.Value;
                    }
                }
                else
                {
                    workTimeOrderedValue.DaySettings.IsScheduledWorkingDay = false;
                    this._scheduledWorkingTime[workTimeOrderedValue.DaySettings.DayDate].CellValue.Value = TimeSpan.Zero;
                }
            }
        }

        /// <summary>
        /// True only for a Sunday that is neither a sick nor a leave day and whose change to P the
        /// verifier rejects.
        /// </summary>
        private bool ShouldForceSundayAsFreeDay(TimesheetDaySettings dateToCheck, SundayWorkingTimeVerifier sundayWorkingTimeVerifier)
        {
            if (dateToCheck.DayDate.DayOfWeek != DayOfWeek.Sunday)
            {
                return false;
            }

            if (dateToCheck.DayType.IsSickDayType() || dateToCheck.DayType.IsLeaveDayType())
            {
                return false;
            }

            var validationResult = sundayWorkingTimeVerifier.CanChangeDayType(
		       dateToCheck.DayDate,
		       DriverDayType.P);
            if (!validationResult.CanChangeDayType)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Days without an active contract, or whose contract type is civil-law agreement or
        /// self-employment, get no hours.
        /// </summary>
        private bool ShouldProcessWorkingHoursForDay(TimesheetDaySettings dayData)
        {
            var contract = this._contractReader.FindActiveContract(dayData.DayDate);
            if (contract == null || contract.Type.IsCivilLawAgreementOrSelfEmployment())
            {
                return false;
            }

            return true;
        }
    }
}
