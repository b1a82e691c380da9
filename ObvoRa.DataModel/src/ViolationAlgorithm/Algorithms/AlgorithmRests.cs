/*
 * Keeps the rest events taken from an algorithm's event list in two views that change together: a
 * plain list and a time-linear representation split into time slots. The list serves the weekly
 * rest lookups, which filter it to WeeklyRestActivity subtypes. The linear representation serves
 * period queries. AddRest and ReplaceRest update both views in one call. Copy gives a separate
 * instance, so adding or removing rests in one copy does not change the other's lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.ViolationAlgorithm.DataRepresentations;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    /// <summary>
    /// Algorithm Rsts
    /// Creates an extra layer over Algorithm events for Events which are rests (type of RestEvent)
    /// This layer is more specyfic in dealing with rest or extended rest period (WeeklyRestActivity)
    /// Specyfic high level algorithm internal use
    /// </summary>
    public class AlgorithmRests
    {
        /// <summary>
        /// Time slots of rests; must hold the same rests as _restEvents, so changes go through
        /// AddRest or ReplaceRest.
        /// </summary>
        private readonly BaseEventTimeLinearRepresentation _restEventsLinearRepresentation;
        /// <summary>
        /// Sorted by start time when built, but AddRest and ReplaceRest append at the end, so
        /// lookups that need order sort again.
        /// </summary>
        private readonly List<RestEvent> _restEvents;

        /// <summary>
        /// creates new layer from algorithm events lists and linearize it in time domain
        /// </summary>
        /// <param name="postAlgorithmEvents"></param>
        public AlgorithmRests(IEnumerable<BaseEvent> postAlgorithmEvents)
        {
            // Keeps only events whose runtime type strictly derives from RestEvent, since
            // IsSubclassOf is false for RestEvent itself, and orders them by start before the
            // linear representation is built.
            _restEvents = postAlgorithmEvents
                .Where(i => i.GetType().IsSubclassOf(typeof(RestEvent)))
                .OrderBy(i => i.StartTime)
                .Cast<RestEvent>()
                .ToList();
            _restEventsLinearRepresentation = _restEvents.ToTimeLinearRepresentation();
        }

        /// <summary>
        /// Used by Copy to wrap views that are already copied, without filtering again.
        /// </summary>
        private AlgorithmRests(BaseEventTimeLinearRepresentation restEventsLinearRepresentation, List<RestEvent> restEvents)
        {
            _restEventsLinearRepresentation = restEventsLinearRepresentation;
            _restEvents = restEvents;
        }

        /// <summary>
        /// Joins the rests of the slot starting just before periodStartTime, which holds rests
        /// already running at the start, with the rests of every slot GetSequencesBetween returns
        /// for the period. A rest spanning several slots is added once per slot, so the result can
        /// hold it more than once.
        /// </summary>
        public List<RestEvent> GetRestsOccuredInPeriod(DateTime periodStartTime, DateTime periodEndTime)
        {
            List<RestEvent> occuredRestsInPeriod = new List<RestEvent>();
            var previousEvents = _restEventsLinearRepresentation.GetPrevSequence(periodStartTime);
            var eventsFromPeriod = _restEventsLinearRepresentation.GetSequencesBetween(periodStartTime, periodEndTime);
            // Null when no slot starts before periodStartTime.
            if (previousEvents != null)
            {
                occuredRestsInPeriod.AddRange(previousEvents);
            }

            foreach (var sequence in eventsFromPeriod)
            {
                occuredRestsInPeriod.AddRange(sequence.Events);
            }

            return occuredRestsInPeriod;
        }

        public WeeklyRestActivity GetWeekRestBeforeDate(DateTime date)
        {
            // The latest-starting weekly rest that ended strictly before date; null if there is
            // none.
            var weekRestActivity = _restEvents.Where(i => i.GetType().IsSubclassOf(typeof(WeeklyRestActivity)) && i.EndTime < date)
                .OrderBy(i => i.StartTime)
                .Cast<WeeklyRestActivity>().LastOrDefault();
            return weekRestActivity;
        }

        public WeeklyRestActivity GetWeekRestAfterDate(DateTime date)
        {
            // The earliest weekly rest starting at or after date; null if there is none.
            var weekRestActivity = _restEvents.Where(i => i.GetType().IsSubclassOf(typeof(WeeklyRestActivity)) && i.StartTime >= date)
                .OrderBy(i => i.StartTime)
                .Cast<WeeklyRestActivity>().FirstOrDefault();
            return weekRestActivity;
        }

        /// <summary>
        /// Matches by exact DateTime equality against any of the given days and keeps the current
        /// list order; an empty day list gives an empty result.
        /// </summary>
        public List<WeeklyRestActivity> GetWeekRestsForWeeks(List<DateTime> firstDayOfWeekTheRestBelongsTo)
        {
            var restsForthisWeek = _restEvents
                .Where(i => i.GetType().IsSubclassOf(typeof(WeeklyRestActivity)))
                .Cast<WeeklyRestActivity>().Where(i => firstDayOfWeekTheRestBelongsTo.Any(firstDay => (i.FirstDayOfWeekTheRestBelongsTo == firstDay))).ToList();

            return restsForthisWeek;
        }

        /// <summary>
        /// Weekly rests are sorted by start before they go to the sorted-list extension, and the
        /// first one it returns for weekRest's end time is taken; null if none. weekRest must not
        /// be null.
        /// </summary>
        public WeeklyRestActivity GetNextWeekRest(WeeklyRestActivity weekRest)
        {
            var nextRest = _restEvents
                .Where(i => i.GetType().IsSubclassOf(typeof(WeeklyRestActivity)))
                .Cast<WeeklyRestActivity>().OrderBy(i => i.StartTime).ToList()
                .SortedListGetEventsGreatOrEqualStartTimeBased(weekRest.EndTime).FirstOrDefault();
            return nextRest;
        }

        public void AddRest(RestEvent rest)
        {
            _restEvents.Add(rest);
            _restEventsLinearRepresentation.AddEvent(rest);
        }

        /// <summary>
        /// Does nothing when toReplaceRest is null, and only removes when replaceWithRest is null.
        /// List removal takes the first equal entry.
        /// </summary>
        public void ReplaceRest(RestEvent toReplaceRest, RestEvent replaceWithRest)
        {
            if (toReplaceRest != null)
            {
                _restEvents.Remove(toReplaceRest);
                _restEventsLinearRepresentation.RemoveEvent(toReplaceRest);
                if (replaceWithRest != null)
                {
                    _restEvents.Add(replaceWithRest);
                    _restEventsLinearRepresentation.AddEvent(replaceWithRest);
                }
            }
        }

        /// <summary>
        /// The list and the slot lists are copied, but both copies share the same rest objects.
        /// </summary>
        public AlgorithmRests Copy()
        {
            return new AlgorithmRests(_restEventsLinearRepresentation.Copy(), _restEvents.ToList());
        }
    }
}
