/*
 * Produces consecutive timesheet days from the driver's monthly work schedule, one local calendar
 * date per CalculateNextDay call. A UTC date cursor starts at PeriodUtcStartDate and advances by
 * one local day per call. For each date the active contract is checked, and civil-law or
 * self-employed drivers get an activity-based day from a newly built
 * TimesheetDayBoundariesCalculatorBasedOnActivity instead. Scheduled days start at the schedule's
 * start time and end when the last work activity within one day length ends. Setting
 * PeriodUtcStartDate loads the schedule, so it must be set before the first call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.Schedule;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.Timesheet.DayBoundriesCalculators
{
    public class TimesheetDayBoundariesCalculatorBasedOnSchedule : ITimesheetDayBoundariesCalculator
    {
        #region Private fields

        private DateTime? _currentDayStart;
        private DateTime? _currentDayEnd;
        /// <summary>
        /// DateTime.MinValue until the first call, which sets it to PeriodUtcStartDate; each later
        /// call moves it to the next local midnight, expressed in UTC.
        /// </summary>
        private DateTime _currentDayDateInUtc;
        
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IModelCreator _modelCreator;
        private readonly Driver _driver;
        /// <summary>
        /// Schedule for the local month of PeriodUtcStartDate, replaced whenever that property is
        /// set.
        /// </summary>
        private TimesheetMonthSchedule _monthSchedule;
        private DateTime _periodUtcStartDate;
        private TimesheetDayOrigin _dayOrigin;
        private readonly IDriverActivityForActiveVehicleValidator _activityForActiveVehicleValidator;
        private readonly IDriverContractReaderModel _driverContractReader;
        private readonly DateTime? _previousTimesheetPartLastDayStartDate;
        private readonly DateTime? _previousTimesheetPartLastDayEndDate;
        #endregion

        #region Public properties

        /// <summary>
        /// Every assignment reloads _monthSchedule through TimesheetScheduleModel.
        /// </summary>
        public DateTime PeriodUtcStartDate
        {
            get { return _periodUtcStartDate; }
            set
            {
                _periodUtcStartDate = value;
                _monthSchedule = LoadSchedule();
            }
        }

        public DateTime PeriodUtcEndDate { get; set; }
        /// <summary>
        /// Source of the most recent day: FromSchedule, or whatever the activity calculator
        /// reported for a civil-law or self-employed day.
        /// </summary>
        public TimesheetDayOrigin DayOrigin { get { return _dayOrigin; } }
        public DateTime? CurrentDay => _currentDayStart?.ConvertToLocalTime().Date;
        public DateTime? CurrentDayStart => _currentDayStart != null ? _currentDayStart.Value : (DateTime?)null;
        public DateTime? CurrentDayEnd => _currentDayEnd != null ? _currentDayEnd.Value : (DateTime?)null;
        public TimeSpan? CurrentDayStartTime => _currentDayStart?.TimeOfDay;
        public TimeSpan? CurrentDayEndTime => _currentDayEnd?.TimeOfDay;

        public IList<DriverActivity> PeriodActivities { get; set; }
        public IList<TimesheetCalculatorDayRest> PeriodDayRests { get; set; }
        
        /// <summary>
        /// Unlike the activity calculator, these return the bounds without truncation.
        /// </summary>
        public DateTime? ActivityStartTime => _currentDayStart;
        public DateTime? ActivityEndTime => _currentDayEnd;

        #endregion


        #region Constructors

        /// <summary>
        /// The factory, model creator and driver are kept for loading the schedule and for building
        /// activity calculators; the previous part's last day bounds seed the first activity-based
        /// day.
        /// </summary>
        public TimesheetDayBoundariesCalculatorBasedOnSchedule(IUnitOfWorkFactory unitOfWorkFactory,
            IModelCreator modelCreator, IDriverActivityForActiveVehicleValidator activityForActiveVehicleValidator, Driver driver, DateTime? previousTimesheetPartLastDayStartDate, DateTime? previousTimesheetPartLastDayEndDate)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _modelCreator = modelCreator;
            _activityForActiveVehicleValidator = activityForActiveVehicleValidator;
            _driver = driver;
            _driverContractReader = new DriverContractReaderModel(unitOfWorkFactory, driver);
            _previousTimesheetPartLastDayStartDate = previousTimesheetPartLastDayStartDate;
            _previousTimesheetPartLastDayEndDate = previousTimesheetPartLastDayEndDate;
        }

        #endregion
        public void CalculateNextDay()
        {
            // Example: a cursor at local 10 Jan 00:00 becomes local 11 Jan 00:00, converted back
            // to UTC.
            _currentDayDateInUtc = _currentDayDateInUtc != DateTime.MinValue ? _currentDayDateInUtc.ConvertToLocalTime().Date.AddDays(1).ConvertToUniversalTime() : PeriodUtcStartDate;

            var contract = _driverContractReader.FindActiveContract(_currentDayDateInUtc.ConvertToLocalTime().Date);
            var isCivilAgreementDriver = contract?.Type.IsCivilLawAgreementOrSelfEmployment() ?? false;

            // The contract is checked for every date, so one period can mix scheduled and
            // activity-based days.
            if (isCivilAgreementDriver)
            {
                CalculateNextDayFromActivities();
                return;
            }

            _dayOrigin = TimesheetDayOrigin.FromSchedule;

            // Past the period end, both bounds are cleared to end the sequence.
            if (_currentDayDateInUtc > PeriodUtcEndDate)
            {
                _currentDayStart = null;
                _currentDayEnd = null;
                return;
            }
            // The day of the month indexes the loaded month schedule, so each processed date needs
            // to fall in the month loaded for PeriodUtcStartDate.
            var daySchedule = _monthSchedule.DaysSchedule[_currentDayDateInUtc.ConvertToLocalTime().Day - 1];
            // With no scheduled start, the day begins one day length after the previous day's
            // start, or at the cursor when there is no previous day, so unscheduled days keep the
            // previous start's time of day; the 24-hour fallback only applies to a null start.
            if (daySchedule.DayStartTime == null || daySchedule.DayStartTime == DateTime.MinValue)
            {
                _currentDayStart = !_currentDayStart.HasValue
                    ? _currentDayDateInUtc
                    : _currentDayStart.Value.AddHours(_currentDayStart?.GetDayHoursForUtcDate() ?? 24);
                _currentDayEnd = GetActualDayEndTime(_currentDayStart,
                    _currentDayStart?.AddHours(_currentDayStart?.GetDayHoursForUtcDate() ?? 24));
                return;
            }

            // The scheduled start is converted to UTC, and the end is searched in a one-day-length
            // window from it.
            _currentDayStart = daySchedule.DayStartTime?.ConvertToUniversalTime();
            _currentDayEnd = GetActualDayEndTime(_currentDayStart,
                _currentDayStart?.AddHours(_currentDayStart?.GetDayHoursForUtcDate() ?? 24));
        }

        /// <summary>
        /// Runs one step of a new activity-based calculator seeded with the current day, or before
        /// any day exists with the previous part's last day, so it continues from that day rather
        /// than restarting at the period start.
        /// </summary>
        private void CalculateNextDayFromActivities()

        {
            var calculator = new TimesheetDayBoundariesCalculatorBasedOnActivity(_unitOfWorkFactory, _driver, _currentDayStart ?? _previousTimesheetPartLastDayStartDate, _currentDayEnd ?? _previousTimesheetPartLastDayEndDate, _activityForActiveVehicleValidator)
            {
                PeriodUtcStartDate = PeriodUtcStartDate,
                PeriodUtcEndDate = PeriodUtcEndDate,
                PeriodActivities = PeriodActivities,
                PeriodDayRests = PeriodDayRests,
            };

            calculator.CalculateNextDay();

            _currentDayStart = calculator.CurrentDayStart;
            _currentDayEnd = calculator.CurrentDayEnd;

            if (_currentDayStart.HasValue)
            {
                // The cursor is moved to the local midnight (in UTC) of the activity day start, so
                // the next schedule step begins the day after it.
                _currentDayDateInUtc = _currentDayStart.Value.ConvertToLocalTime().Date.ConvertToUniversalTime();
            }
            _dayOrigin = calculator.DayOrigin;
        }

        /// <summary>
        /// Returns the end of the last work activity for an active vehicle among the events that
        /// SortedListGetEventsBetweenCutAtBorder yields for the window, or the window end when
        /// there is none. Example: a window from 06:00 to 06:00 the next day with work last ending
        /// at 17:30 gives 17:30; a day without work ends at 06:00 the next day.
        /// </summary>
        private DateTime? GetActualDayEndTime(DateTime? startTime, DateTime? endTime)
        {
            if (!startTime.HasValue || !endTime.HasValue)
            {
                return null;
            }

            var lastActivityEvent = PeriodActivities.ToList().SortedListGetEventsBetweenCutAtBorder(startTime.Value, endTime.Value).LastOrDefault(x => !RestCondition.IsRest(x) && _activityForActiveVehicleValidator.IsActivityForActiveVehicle(x));

            if (lastActivityEvent == null)
            {
                return endTime;
            }

            return lastActivityEvent?.EndTime;
        }

        /// <summary>
        /// The month and year come from the local time of the period start, so near midnight they
        /// can differ from the UTC date's month.
        /// </summary>
        private TimesheetMonthSchedule LoadSchedule()
        {
            var periodStartDateInLocalTime = PeriodUtcStartDate.ConvertToLocalTime();
            var scheduleModel = new TimesheetScheduleModel(_driver, _modelCreator, _unitOfWorkFactory);
            return scheduleModel.GetCurrentScheduleForMonth(periodStartDateInLocalTime.Month, periodStartDateInLocalTime.Year);
        }
    }

}
