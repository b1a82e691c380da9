/*
 * Emits start-of-week markers at Monday midnight in local time, converted to UTC for the events.
 * The first dated activity fixes the Monday on or before it. Each later activity is measured by
 * its local end, or by its start if open-ended, capped at the analyser's maximum date. Mondays
 * passed since the last reported one fire the condition once, with all of them listed. At finish,
 * the Monday after the last reported one is reported as well.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity.AlgorithmArtefacts;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;

namespace ObvoRa.DataModel.ViolationAlgorithm.EventConditions
{
    public class StartOfWeek : EventCondition
    {
        public override bool RequireFullActivityMerge => true;

        /// <summary>
        /// The latest reported Monday in local time; null until the first dated activity.
        /// </summary>
        private DateTime? _previewStartOfWeekDate = null;
        /// <summary>
        /// Local-time Mondays for the current event, converted to UTC only when events are built;
        /// null when nothing fired.
        /// </summary>
        private List<DateTime> _startOfWeekList;

        public override bool CheckIfOccured(Containers.DriverActivity.DriverActivity activity)
        {
            // Activities without a start time are ignored and leave the state unchanged.
            if (activity.StartTime == DateTime.MinValue)
            {
                return false;
            }

            DateTime currentActivityDate;

            if (_previewStartOfWeekDate == null) //if first activity
            {
                DateTime activityStartDateInLocalTime = activity.StartTime.ConvertToLocalTime();
                var nearestMonday = GetNearestMondayMidnightBackword(activityStartDateInLocalTime);
                currentActivityDate = nearestMonday.ConvertToUniversalTime();
                ConditionEndDate = currentActivityDate;
                ConditionStartDate = currentActivityDate;
                _previewStartOfWeekDate = nearestMonday;
                _startOfWeekList = new List<DateTime>() {nearestMonday};

                return true;
            }

            currentActivityDate = activity.EndTime<DateTime.MaxValue? activity.EndTime.ConvertToLocalTime(): activity.StartTime.ConvertToLocalTime();
            if (currentActivityDate>DrivingAnalizator.AnalizatorMaxDate)
            {
                currentActivityDate = DrivingAnalizator.AnalizatorMaxDate;
            }
            if (currentActivityDate.Date > _previewStartOfWeekDate.Value.Date)
            {
                // For example, with last Monday M, an activity ending at M plus 15 days gives M+7
                // and M+14. One ending at M plus 6 days gives none, and the condition resets
                // below.
                var startOfWeeks = GetCorrespondingStartOfWeeksToList(_previewStartOfWeekDate.Value, currentActivityDate);
                
                if (startOfWeeks.Any())
                {
                    // Going forward from a Monday always adds exactly 7 days, so the condition
                    // dates equal the first listed Monday.
                    DateTime nearestMonday = GetNearestMondayMidnightForword(_previewStartOfWeekDate.Value);
                    currentActivityDate = nearestMonday.ConvertToUniversalTime();
                    ConditionEndDate = currentActivityDate;
                    ConditionStartDate = currentActivityDate;
                    _startOfWeekList = startOfWeeks;
                    // Tracks the latest listed Monday, so several weeks skipped within one
                    // activity are not reported again.
                    _previewStartOfWeekDate = _startOfWeekList.Max();
                    
                    return true;
                }
            }
            // Any activity that crosses no new Monday clears the condition dates and the list.
            currentActivityDate = default(DateTime);
            ConditionEndDate = currentActivityDate;
            ConditionStartDate = currentActivityDate;
            _startOfWeekList = null;

            return false;
        }

        public override bool CheckIfOccuredFinish()
        {
            if (_previewStartOfWeekDate != null)
            {
                // The Monday after the last reported one closes the data. Finish succeeds whenever
                // any start of week was seen.
                var mostRecentStartOfWeek = GetNearestMondayMidnightForword(_previewStartOfWeekDate.Value);
                ConditionStartDate = ConditionEndDate = mostRecentStartOfWeek.ConvertToUniversalTime();
                _startOfWeekList = new List<DateTime>() { mostRecentStartOfWeek };

                return true;
            }

            return false;
        }

        public override IEnumerable<Containers.DriverActivity.Abstracts.BaseEvent> GetConditionRelatedEvents()
        {

            if (_startOfWeekList != null)
            {
                foreach (DateTime dateTime in _startOfWeekList)
                {
                    DateTime current = dateTime.ConvertToUniversalTime();
                    yield return new StartOfWeekActivity
                    {
                        StartTime = current,
                        EndTime = current
                    };
                }
            }
        }

        public override IEnumerable<Type> GetConditionRelatedEventTypes()
        {
            // Overwrites any pending list with a single MinValue entry, so
            // GetConditionRelatedEvents afterwards yields one activity.
            _startOfWeekList = new List<DateTime>() {DateTime.MinValue};
            return base.GetConditionRelatedEventTypes();
        }

        protected bool IsDayBetween(DayOfWeek min, DayOfWeek max, DayOfWeek toCheck)
        {
            if (min == max)
                return true;

            // Days count from Sunday = 0. The range leaves out min and includes max, wrapping past
            // Saturday when min > max. With Friday and Tuesday, Saturday, Sunday and Tuesday pass,
            // while Friday and Wednesday fail. Equal bounds accept every day.
            return (min < max) ? toCheck > min && !(toCheck > max) :
                (toCheck > min || !(toCheck > max));
        }

        protected DateTime GetNearestMondayMidnightForword(DateTime startDate)
        {
            DateTime startOfWeek = default(DateTime);
            if (startDate.DayOfWeek == DayOfWeek.Sunday)
            {
                startOfWeek = startDate.AddDays(+1);
            }
            else
            {
                // Always strictly later: Sunday moves 1 day, Monday 7 and Saturday 2, and the time
                // of day is dropped.
                startOfWeek = startDate.AddDays(8 - (int) startDate.DayOfWeek);
            }

            return startOfWeek.Date;
        }

        protected DateTime GetNearestMondayMidnightBackword(DateTime startDate)
        {
            DateTime startOfWeek = default(DateTime);
            if (startDate.DayOfWeek == DayOfWeek.Sunday)
            {
                startOfWeek = startDate.AddDays(-6);
            }
            else
            {
                // On or before: a Monday stays on the same day, Wednesday goes back 2 and Sunday
                // back 6.
                startOfWeek = startDate.AddDays(-((int) startDate.DayOfWeek - 1));
            }

            return startOfWeek.Date;
        }

        protected List<DateTime> GetCorrespondingStartOfWeeksToList(DateTime firstStrtOfWeek, DateTime endDate)
        {
            var result = new List<DateTime>();
            // Starts one week after the given Monday and includes endDate itself, compared with
            // its time of day.
            for (DateTime current = firstStrtOfWeek.AddDays(7); current <= endDate; current = current.AddDays(7))
            {
                result.Add(current);
            }
            return result;
        }
    }
}
