/*
 * Splits a driver's activity stream into consecutive timesheet days. Each day begins at a work
 * activity and lasts at most one day length from its start, instead of following calendar
 * midnights. CalculateNextDay is called repeatedly, and each call moves _currentDayStart and
 * _currentDayEnd forward; a null start means no further day fits in the period. The first call
 * either continues from the previous timesheet part's last day or derives an opening day from the
 * rests and activities around PeriodUtcStartDate. The forward searches share one index cursor and
 * stop early on later start times, so PeriodActivities is expected to be ordered by start time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aladdin.HASP.Envelope;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.Timesheet.DayBoundriesCalculators
{
    /// <summary>
    /// Work and rest are told apart with RestCondition.IsRest, and every search ignores activities
    /// that the validator does not accept as belonging to an active vehicle.
    /// </summary>
    public class TimesheetDayBoundariesCalculatorBasedOnActivity : ITimesheetDayBoundariesCalculator
    {
        #region Public properties

        /// <summary>
        /// The period bounds, PeriodActivities and PeriodDayRests are read by the first
        /// CalculateNextDay call, so they need to be set before it.
        /// </summary>
        public DateTime PeriodUtcStartDate { get; set; }
        public DateTime PeriodUtcEndDate { get; set; }
        /// <summary>
        /// Fixed value: this calculator only produces activity-based days.
        /// </summary>
        public TimesheetDayOrigin DayOrigin => TimesheetDayOrigin.FromActivities;
        /// <summary>
        /// Local calendar date on which the current day starts; null when there is no current day.
        /// </summary>
        public DateTime? CurrentDay => _currentDayStart?.ConvertToLocalTime().Date;
        public IList<DriverActivity> PeriodActivities { get; set; }
        public IList<TimesheetCalculatorDayRest> PeriodDayRests { get; set; }

        public DateTime? CurrentDayStart => _currentDayStart;
        public DateTime? CurrentDayEnd => _currentDayEnd;

        public TimeSpan? CurrentDayStartTime => _currentDayStart?.TimeOfDay;
        public TimeSpan? CurrentDayEndTime => _currentDayEnd?.TimeOfDay;


        /// <summary>
        /// These are the day bounds passed through the Truncate extension; the untruncated values
        /// stay available through CurrentDayStart and CurrentDayEnd.
        /// </summary>
        public DateTime? ActivityStartTime => CurrentDayStart?.Truncate();
        public DateTime? ActivityEndTime => CurrentDayEnd?.Truncate();

        #endregion

        #region Public methods

        /// <summary>
        /// The previous part's last day bounds seed the first CalculateNextDay call so that days
        /// can continue across timesheet parts; the contract reader is bound to this driver and is
        /// used to detect civil-law or self-employed contracts.
        /// </summary>
        public TimesheetDayBoundariesCalculatorBasedOnActivity(IUnitOfWorkFactory unitOfWorkFactory, Driver driver, DateTime? previousTimesheetPartLastDayStartDate, DateTime? previousTimesheetPartLastDayEndDate, IDriverActivityForActiveVehicleValidator activityForActiveVehicleValidator)
        {
           _previousTimesheetPartLastDayStartDate = previousTimesheetPartLastDayStartDate;
            _previousTimesheetPartLastDayEndDate = previousTimesheetPartLastDayEndDate;
            _activityForActiveVehicleValidator = activityForActiveVehicleValidator;
            _driverContractReader = new DriverContractReaderModel(unitOfWorkFactory, driver);
        }

        /// <summary>
        /// Computes a search point one day length after the current start, or a contract-specific
        /// point on a continued first call, and adjusts it with GetDateToStartSearchFrom. The day
        /// starts at that point when an activity is running there, otherwise at the next work
        /// activity's start. CalculateCurrentDayEnd then sets the end.
        /// </summary>
        [EnvelopeMethodProtectionAttributes(Protect = true)]
        public void CalculateNextDay()
        {
            DateTime? maximalEndTime = null;

            // Only true before any day exists, i.e. on the first call or after the sequence was
            // reset.
            if (_currentDayStart == null)
            {
                // A previous-part day that started more than one day before the period, or no
                // previous day at all, is not continued. Example: with a period start of 10 Jan
                // 00:00, a previous start of 8 Jan 23:00 is earlier than 9 Jan 00:00, so the first
                // day is derived from scratch.
                if (!_previousTimesheetPartLastDayStartDate.HasValue || _previousTimesheetPartLastDayStartDate < PeriodUtcStartDate.AddDays(-1))
                {
                    CalculateFirstDay();
                    return;
                }

                // Otherwise the previous part's last day becomes the current day, and the next day
                // is searched for after it.
                _currentDayStart = _previousTimesheetPartLastDayStartDate;
                _currentDayEnd = _previousTimesheetPartLastDayEndDate;


                var contract = _driverContractReader.FindActiveContract(_currentDayStart.Value.ConvertToLocalTime().Date);
                // A missing contract counts as not civil-law.
                var isCivilAgreementDriver = contract?.Type.IsCivilLawAgreementOrSelfEmployment() ?? false;

                if (isCivilAgreementDriver)
                {
                    // For civil-law or self-employed drivers the search starts at the period
                    // start, or at the previous day's end when that is later, instead of one day
                    // length after the previous start.
                    maximalEndTime = PeriodUtcStartDate;
                    if (_currentDayEnd != null && _currentDayEnd > maximalEndTime)
                    {
                        maximalEndTime = _currentDayEnd.Value;
                    }
                }
            }

            // Example: a current start of 06:00 and a 24-hour day give a candidate of 06:00 the
            // next day; a set maximalEndTime replaces that candidate.
            var nextDayStartDate = GetDateToStartSearchFrom(maximalEndTime ?? _currentDayStart.Value.AddHours(_currentDayStart.Value.GetDayHoursForUtcDate()));


            DriverActivity firstDayActivity = GetFirstActivityAfterTime(nextDayStartDate);

            // When no work activity is found at or after the search point, the sequence ends with
            // both bounds null.
            if (firstDayActivity == null)
            {
                ResetCurrentDay();

                return;
            }

            // An activity already running at the search point makes the day begin exactly at that
            // point, so the previous day, capped at the same point, and this day meet without a
            // gap.
            if (firstDayActivity.StartTime <= nextDayStartDate && firstDayActivity.EndTime >= nextDayStartDate)
            {
                _currentDayStart = nextDayStartDate;
            }
            else
            {
                _currentDayStart = firstDayActivity.StartTime;
            }

            // A start past the period end also ends the sequence.
            if (_currentDayStart > PeriodUtcEndDate)
            {
                ResetCurrentDay();

                return;
            }

            CalculateCurrentDayEnd();
        }

        /// <summary>
        /// Builds the opening day when nothing is continued. It finds an anchor activity from the
        /// rests around the period start and turns it into a start with CalculateFirstDayStart. It
        /// then computes the end; any failure along the way clears both bounds.
        /// </summary>
        private void CalculateFirstDay()
        {
            DriverActivity firstDayActivity = GetFirstActivityForFirstDay();

            if (firstDayActivity == null)
            {
                ResetCurrentDay();

                return;
            }

            if (!CalculateFirstDayStart(firstDayActivity))
            {
                ResetCurrentDay();

                return;
            }

            CalculateCurrentDayEnd();
        }

        private void ResetCurrentDay()
        {
            _currentDayStart = null;
            _currentDayEnd = null;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Returns the candidate unless the current day ends on the same local date as the
        /// candidate or later, in which case the search starts at that end. Example in local time:
        /// a candidate of Tuesday 06:00 with the day ending Tuesday 02:00 returns 02:00; a day
        /// ending Monday 22:00 returns 06:00.
        /// </summary>
        private DateTime GetDateToStartSearchFrom(DateTime nextDayStartDate)
        {
            DateTime nextDayStartDateInLocalTime = nextDayStartDate.ConvertToLocalTime().Date;

            if (_currentDayEnd == null || _currentDayEnd.Value.ConvertToLocalTime().Date < nextDayStartDateInLocalTime)
                return nextDayStartDate;

            return _currentDayEnd.Value;
        }

        /// <summary>
        /// Sets _currentDayStart for the opening day, or returns false when no start inside the
        /// period exists. An anchor that starts before the period is replaced by stepping forward
        /// from its start in day-length steps, so day boundaries keep the anchor's time of day.
        /// </summary>
        [EnvelopeMethodProtectionAttributes(Protect = true)]
        private bool CalculateFirstDayStart(DriverActivity firstDayActivity)

        {
            if (firstDayActivity.StartTime < PeriodUtcStartDate)
            {
                DateTime nextDayAfterFirstActivityDayStart = firstDayActivity.StartTime.AddHours(firstDayActivity.StartTime.GetDayHoursForUtcDate());
                // Steps until the period start is reached, stopping early at a step whose first
                // activity runs past the period start. Example: an anchor at 9 Jan 05:00 with
                // 24-hour days and a period start of 10 Jan 00:00 gives a first step of 10 Jan
                // 05:00, which is already past the start, so the loop body never runs.
                for (; nextDayAfterFirstActivityDayStart < PeriodUtcStartDate;
                    nextDayAfterFirstActivityDayStart =
                        nextDayAfterFirstActivityDayStart.AddHours(
                            nextDayAfterFirstActivityDayStart.GetDayHoursForUtcDate()))
                {
                    // TryGetFirstActivityAfterTime leaves the shared cursor untouched, so probing
                    // many steps does not disturb it.
                    DriverActivity nextDayAfterFirstActivityDayActivity =
                        TryGetFirstActivityAfterTime(nextDayAfterFirstActivityDayStart);
                    if ((nextDayAfterFirstActivityDayActivity != null)
                        && (nextDayAfterFirstActivityDayActivity.EndTime > PeriodUtcStartDate))
                        break;
                }

                // Unlike the probe above, this lookup moves the cursor to the activity it returns.
                firstDayActivity = GetFirstActivityAfterTime(nextDayAfterFirstActivityDayStart);
                if (firstDayActivity == null)
                {
                    return false;
                }

                // An activity running at the step boundary makes the day start at that boundary,
                // clamped to the period start.
                if (firstDayActivity.StartTime <= nextDayAfterFirstActivityDayStart && firstDayActivity.EndTime >= nextDayAfterFirstActivityDayStart)
                {
                    _currentDayStart = nextDayAfterFirstActivityDayStart;
                    if (_currentDayStart < PeriodUtcStartDate)
                    {
                        _currentDayStart = PeriodUtcStartDate;
                    }
                    return true;
                }
            }

            // Reached both directly and when the stepped lookup found a later activity that is not
            // running at the step; a start at or after the period end yields no day.
            if (firstDayActivity.StartTime >= PeriodUtcEndDate)
            {
                return false;
            }

            // The start is clamped so that no day begins before PeriodUtcStartDate.
            _currentDayStart = firstDayActivity.StartTime;
            if (_currentDayStart < PeriodUtcStartDate)
            {
                _currentDayStart = PeriodUtcStartDate;
            }

            return true;
        }

        /// <summary>
        /// The window runs from the start for one day length. The end is the end of the last work
        /// activity touching that window, capped at the window's end. Example: a start of 06:00 and
        /// a last overlapping activity ending at 08:00 the next day give an end of 06:00 the next
        /// day; with no work activity the end stays null.
        /// </summary>
        private void CalculateCurrentDayEnd()
        {
            DriverActivity maxWorkActivity = GetMaxWorkActivityBetweenMaxDayDates(_currentDayStart.Value, _currentDayStart.Value.AddHours(_currentDayStart.Value.GetDayHoursForUtcDate()));

            if (maxWorkActivity == null)
            {
                _currentDayEnd = null;

                return;
            }

            _currentDayEnd = maxWorkActivity.EndTime;
            if (_currentDayEnd > _currentDayStart.Value.AddHours(_currentDayStart.Value.GetDayHoursForUtcDate()))
            {
                _currentDayEnd = _currentDayStart.Value.AddHours(_currentDayStart.Value.GetDayHoursForUtcDate());
            }
        }

        /// <summary>
        /// Anchor search: first a rest spanning the period start, otherwise the last rest starting
        /// before it. The first work activity after that rest's end becomes the anchor. Without any
        /// such rest, the first work activity ending no earlier than one day before the period
        /// start is used.
        /// </summary>
        private DriverActivity GetFirstActivityForFirstDay()
        {
            TimesheetCalculatorDayRest firstDayRest = GetFirstDayCrossingMidnightRest();

            if (firstDayRest == null)
            {
                firstDayRest = GetFirstDayRestClosestToFirstDay();
            }

            if (firstDayRest == null)
            {
                return GetFirstActivityReleventToPeriod();
            }

            return GetFirstActivityAfterTime(firstDayRest.EndTime);
        }

        /// <summary>
        /// Both ends of the rest are compared inclusively against the period start.
        /// </summary>
        private TimesheetCalculatorDayRest GetFirstDayCrossingMidnightRest()
        {
            foreach (TimesheetCalculatorDayRest dayRest in PeriodDayRests)
            {
                if (dayRest.StartTime <= PeriodUtcStartDate && dayRest.EndTime >= PeriodUtcStartDate)
                {
                    return dayRest;
                }
            }

            return null;
        }

        /// <summary>
        /// Stops at the first rest starting after the period start, so it relies on PeriodDayRests
        /// being ordered by start. It returns null when the first rest already starts later or the
        /// list is empty.
        /// </summary>
        private TimesheetCalculatorDayRest GetFirstDayRestClosestToFirstDay()
        {
            TimesheetCalculatorDayRest closestRest = null;

            foreach (TimesheetCalculatorDayRest dayRest in PeriodDayRests)
            {
                if (dayRest.StartTime > PeriodUtcStartDate)
                {
                    return closestRest;
                }

                closestRest = dayRest;
            }

            return closestRest;
        }

        private DriverActivity GetFirstActivityReleventToPeriod()
        {
           // Scans from index 0 and neither reads nor moves the shared cursor.
           return PeriodActivities.FirstOrDefault(activity => !RestCondition.IsRest(activity) && _activityForActiveVehicleValidator.IsActivityForActiveVehicle(activity) && activity.EndTime >= PeriodUtcStartDate.AddDays(-1));
        }

        /// <summary>
        /// Scans forward from the cursor and keeps the last work activity that overlaps the window;
        /// with activities ordered by start, that is the latest one. The first activity starting
        /// after the window stops the scan. The cursor is then set to the index of the kept
        /// activity, or to 0 when nothing matched.
        /// </summary>
        private DriverActivity GetMaxWorkActivityBetweenMaxDayDates(DateTime dayStartTime, DateTime dayMaxEndTime)
        {
            DriverActivity maxWorkActivityBetweenMaxDayEndDates = null;
            var lastProcessedActivityIndex = 0;

            for (int activityIndex = _lastProcessedActivityIndex; activityIndex < PeriodActivities.Count; activityIndex++)
            {
                DriverActivity activity = PeriodActivities[activityIndex];

                if (RestCondition.IsRest(activity) || !_activityForActiveVehicleValidator.IsActivityForActiveVehicle(activity))
                {
                    continue;
                }

                // Together these checks accept any activity that overlaps or touches the window,
                // whether it starts before the day start or runs past the maximal end.
                if (activity.StartTime >= dayStartTime && activity.EndTime > dayStartTime && activity.EndTime <= dayMaxEndTime)
                {
                    lastProcessedActivityIndex = activityIndex;
                    maxWorkActivityBetweenMaxDayEndDates = activity;
                    continue;
                }

                if (activity.EndTime >= dayStartTime && activity.StartTime <= dayMaxEndTime)
                {
                    lastProcessedActivityIndex = activityIndex;
                    maxWorkActivityBetweenMaxDayEndDates = activity;
                    continue;
                }

                if (activity.StartTime <= dayMaxEndTime && activity.EndTime >= dayMaxEndTime)
                {
                    lastProcessedActivityIndex = activityIndex;
                    maxWorkActivityBetweenMaxDayEndDates = activity;
                    continue;
                }

                // Relies on start-time ordering: no activity after this one can overlap the
                // window.
                if(activity.StartTime > dayMaxEndTime)
                {
                    _lastProcessedActivityIndex = lastProcessedActivityIndex;
                    return maxWorkActivityBetweenMaxDayEndDates;
                }
            }
            _lastProcessedActivityIndex = lastProcessedActivityIndex;
            return maxWorkActivityBetweenMaxDayEndDates;
        }

        /// <summary>
        /// Returns the earliest work activity that is either running at time or starts at or after
        /// it, and moves the cursor to its index. When none is found it returns null and resets the
        /// cursor to 0. An activity running at time is only returned once a later activity starting
        /// at or after time has been reached.
        /// </summary>
        private DriverActivity GetFirstActivityAfterTime(DateTime time)
        {
            var lastProcessedActivityIndex = 0;
            DriverActivity prevoiusDriverActivity = null;

            for (int activityIndex = _lastProcessedActivityIndex; activityIndex < PeriodActivities.Count; activityIndex++)
            {
                DriverActivity driverActivity = PeriodActivities[activityIndex];
                if (driverActivity.StartTime >= time)
                {
                    if (!RestCondition.IsRest(driverActivity) && _activityForActiveVehicleValidator.IsActivityForActiveVehicle(driverActivity))
                    {
                        // A work activity starting at or after time is returned directly only when
                        // no earlier work activity is still running at time.
                        if (prevoiusDriverActivity == null || prevoiusDriverActivity.EndTime < time)
                        {
                            _lastProcessedActivityIndex = activityIndex;
                            return driverActivity;
                        }
                    }

                    if (prevoiusDriverActivity != null)
                    {
                        // Example: with time 06:00, work A from 05:00 to 07:00 and then B from
                        // 07:00 to 08:00, B is not returned at once because A has not ended before
                        // 06:00; A matches here and is returned as the activity running at the
                        // search point.
                        if (prevoiusDriverActivity.StartTime >= time || (prevoiusDriverActivity.StartTime <= time && prevoiusDriverActivity.EndTime > time))
                        {
                            _lastProcessedActivityIndex = lastProcessedActivityIndex;
                            return prevoiusDriverActivity;
                        }
                    }
                }

                // Only work activities for active vehicles become the remembered predecessor;
                // rests in between are passed over.
                if (!RestCondition.IsRest(driverActivity) && _activityForActiveVehicleValidator.IsActivityForActiveVehicle(driverActivity))
                {
                    lastProcessedActivityIndex = activityIndex;
                    prevoiusDriverActivity = driverActivity;
                }
            }
            _lastProcessedActivityIndex = 0;
            return null;
        }

        /// <summary>
        /// Same search as GetFirstActivityAfterTime, but read-only: the cursor is neither moved nor
        /// reset. Here a predecessor ending exactly at time still counts as running.
        /// </summary>
        private DriverActivity TryGetFirstActivityAfterTime(DateTime time)
        {
            DriverActivity prevoiusDriverActivity = null;

            for (int activityIndex = _lastProcessedActivityIndex; activityIndex < PeriodActivities.Count; activityIndex++)
            {
                DriverActivity driverActivity = PeriodActivities[activityIndex];
                if (driverActivity.StartTime >= time)
                {
                    if (!RestCondition.IsRest(driverActivity) && _activityForActiveVehicleValidator.IsActivityForActiveVehicle(driverActivity))
                    {
                        if ((prevoiusDriverActivity == null) || (prevoiusDriverActivity.EndTime < time))
                        {
                            return driverActivity;
                        }
                    }

                    if (prevoiusDriverActivity != null)
                    {
                        if ((prevoiusDriverActivity.StartTime >= time) || ((prevoiusDriverActivity.StartTime <= time)
                            && (prevoiusDriverActivity.EndTime >= time)))
                        {
                            return prevoiusDriverActivity;
                        }
                    }
                }

                if (!RestCondition.IsRest(driverActivity) && _activityForActiveVehicleValidator.IsActivityForActiveVehicle(driverActivity))
                {
                    prevoiusDriverActivity = driverActivity;
                }
            }

            return null;
        }

        #endregion

        #region Private fields

        /// <summary>
        /// UTC bounds of the day produced by the last call; null before the first day and after the
        /// sequence ends.
        /// </summary>
        private DateTime? _currentDayStart;
        private DateTime? _currentDayEnd;
        private readonly DateTime? _previousTimesheetPartLastDayStartDate;
        private readonly DateTime? _previousTimesheetPartLastDayEndDate;
        /// <summary>
        /// Index into PeriodActivities where the next forward scan begins; it is shared by
        /// GetMaxWorkActivityBetweenMaxDayDates and GetFirstActivityAfterTime so that each call
        /// skips activities of earlier days.
        /// </summary>
        private int _lastProcessedActivityIndex;
        private readonly IDriverActivityForActiveVehicleValidator _activityForActiveVehicleValidator;
        private readonly IDriverContractReaderModel _driverContractReader;
        #endregion
    }
}
