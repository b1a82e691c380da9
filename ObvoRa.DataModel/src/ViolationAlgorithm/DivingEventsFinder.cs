/*
 * Turns a sequence of driver activities into events by passing each activity, in order, to
 * registered conditions and collecting the events a condition reports when it fires. The
 * activities are merged in two ways: conditions flagged RequireFullActivityMerge see the fully
 * merged list, and the others see the list merged with the crew-separating mode. After every
 * activity has been checked, all conditions get a finishing check. The collected events are then
 * sorted by start time.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.ViolationAlgorithm
{
    public class DivingEventsFinder
    {
        List<EventCondition> _conditions;
        public DivingEventsFinder(List<EventCondition> findConditions)
        {
            _conditions = findConditions;
        }

        public List<BaseEvent> GetEvents(IEnumerable<ObvoRa.DataModel.Containers.DriverActivity.DriverActivity> activities)
        {
            List<BaseEvent> ret = new List<BaseEvent>();

            // The input is enumerated twice, once for each merge mode, so it must give the same
            // items on each pass.
            var activitiesMerged = activities.ToList().MergeSameTypes(DriverActivityMergeExtension.MergeingMode.NoDataAndRestAsSameTypes);
            activities = activities.ToList().MergeSameTypes(DriverActivityMergeExtension.MergeingMode.NoDataAndRestAsSameTypes_SeparateCrew);

            //do algorithme for not-full merged activity (WORK is driving+loading+unloading+other work)
            foreach (var activity in activities)
            {
                // ToList runs the lazy iterator once. Without it, Any and AddRange would each
                // enumerate it and call CheckIfOccured twice for each condition.
                var evs = GetEventsAccordingToRegisteredConditions(activity, _conditions.Where(x => x.RequireFullActivityMerge == false)).ToList();
                if (evs.Any())
                {
                    ret.AddRange(evs);
                }
            }

            //do algorithme for full merged activity
            foreach (var activity in activitiesMerged)
            {
                var evs = GetEventsAccordingToRegisteredConditions(activity, _conditions.Where(x => x.RequireFullActivityMerge)).ToList();
                if (evs.Any())
                {
                    ret.AddRange(evs);
                }
            }

            //now when all actvities are done we need to do FinishAndGetEventsAccordingToRegisteredConditions
            var evFins = FinishAndGetEventsAccordingToRegisteredConditions(_conditions).ToList();
            if (evFins.Any())
            {
                ret.AddRange(evFins);
            }

            // OrderBy is stable, so events with equal StartTime keep the order they were collected
            // in: non-merge conditions first, then merge conditions, then finishing results.
            return ret.OrderBy(i => i.StartTime).ToList();
        }


        IEnumerable<BaseEvent> GetEventsAccordingToRegisteredConditions(ObvoRa.DataModel.Containers.DriverActivity.DriverActivity activity, IEnumerable<EventCondition> conditions)
        {
            foreach (var condition in conditions)
            {
                if (condition.CheckIfOccured(activity))
                {
                    foreach (var r in condition.GetConditionRelatedEvents())
                    {
                        yield return r;
                    }
                }
            }
        }

        /// <summary>
        /// This runs only after every activity has been checked. Each condition whose finishing
        /// check returns true adds its related events.
        /// </summary>
        IEnumerable<BaseEvent> FinishAndGetEventsAccordingToRegisteredConditions(IEnumerable<EventCondition> conditions)
        {
            foreach (var condition in conditions)
            {
                if (condition.CheckIfOccuredFinish())
                {
                    foreach (var r in condition.GetConditionRelatedEvents())
                    {
                        yield return r;
                    }
                }
            }
        }
    }
}
