/*
 * Applies changes to user-modified events through IUserModifiedEventsStorage. Every public method
 * first resets the pending add and delete lists, fills them, then calls SaveEventsChanges, which
 * deletes before it adds. The lists are instance state, so calls on one instance must not run at
 * the same time. AddNewEvents stores added events that have no existing match,
 * CopySourceEventsForPeriod copies source events located by start time inside each period, and
 * RemoveEventsForPeriod deletes existing events that overlap any period.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Storage.Interfaces;

namespace ObvoRa.DataModel.Models.Events
{
    class DriverEventsWriterModel<TEventType> where TEventType : BaseEvent, IContentComparable<TEventType>
    {
        private readonly IUserModifiedEventsStorage<TEventType> _userModifiedEventsStorage;
        private IList<TEventType> _eventsToAdd;
        private IList<TEventType> _eventsToDelete;

        public DriverEventsWriterModel(IUserModifiedEventsStorage<TEventType> userModifiedEventsStorage)
        {
            _userModifiedEventsStorage = userModifiedEventsStorage;
        }

        public void AddNewEvents(IList<TEventType> addedEvents, IList<TEventType> existingEvents)
        {
            InitEventsLists();

            int indexOfLastSuitableEvent = 0;

            foreach (TEventType addedEvent in addedEvents)
            {
                // Both lists are expected to be sorted by StartTime. The index only moves forward,
                // so each existing event can match at most one added event. Example: existing
                // events start at 8:00 and 9:00 and the added event runs 9:00–10:00. The index
                // passes 8:00 and stops on 9:00.
                while (indexOfLastSuitableEvent < existingEvents.Count &&
                       existingEvents[indexOfLastSuitableEvent].StartTime < addedEvent.StartTime)
                {
                    indexOfLastSuitableEvent++;
                }

                // A match needs an equal start and an equal end. A matched existing event is
                // consumed; otherwise the added event is queued for adding.
                if (indexOfLastSuitableEvent < existingEvents.Count &&
                    addedEvent.StartTime == existingEvents[indexOfLastSuitableEvent].StartTime &&
                    addedEvent.EndTime == existingEvents[indexOfLastSuitableEvent].EndTime)
                {
                    indexOfLastSuitableEvent++;
                }
                else
                {
                    _eventsToAdd.Add(addedEvent);
                }
            }

            SaveEventsChanges();
        }

        public void CopySourceEventsForPeriod(List<DriverEventsPeriod> periodsToAdd, List<TEventType> sourceEvents)
        {
            InitEventsLists();

            foreach (DriverEventsPeriod periodToAdd in periodsToAdd)
            {
                var periodStart = sourceEvents.SortedListGetFirstGreatOrEqualStartTimeBased(periodToAdd.StartDate);

                // A result of -1 means the search found no index, and the period is skipped.
                // Otherwise the indexes from periodStart to periodEnd inclusive are copied.
                if (periodStart != -1)
                {
                    var periodEnd = sourceEvents.SortedListGetFirstLessStartTimeBased(periodToAdd.EndDate);

                    for (var i = periodStart; i <= periodEnd; i++)
                    {
                        _eventsToAdd.Add(sourceEvents[i]);
                    }
                }
            }
  
            SaveEventsChanges();
        }

        public bool RemoveEventsForPeriod(List<DriverEventsPeriod> periodsToRemove, List<TEventType> existingEvents)
        {
            bool eventRemoved = false;

            InitEventsLists();

            foreach (DriverEventsPeriod periodToRemove in periodsToRemove)
            {
                // The overlap test is strict, so an event that only touches a period boundary is
                // kept.
                foreach (TEventType eventToRemove in existingEvents.Where(x => x.StartTime < periodToRemove.EndDate && x.EndTime > periodToRemove.StartDate))
                {
                    _eventsToDelete.Add(eventToRemove);
                    eventRemoved = true;
                }
            }

            SaveEventsChanges();

            // Returns true when any overlapping event was queued for deletion.
            return eventRemoved;
        }

        private void InitEventsLists()
        {
            _eventsToAdd = new List<TEventType>();
            _eventsToDelete = new List<TEventType>();
        }

        private void SaveEventsChanges()
        {
            _userModifiedEventsStorage.DeleteRange(_eventsToDelete);
            // Events whose start equals their end are dropped here, whichever public method filled
            // the list.
            _userModifiedEventsStorage.AddRange(_eventsToAdd.Where(e => e.StartTime != e.EndTime).ToList());
        }
    }
}
