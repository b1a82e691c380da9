/*
 * Returns a new list of vehicle events sorted by begin time and then end time; OrderBy is stable,
 * so events with equal times keep their input order.
 */
using System.Collections.Generic;
using System.Linq;

using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Helpers
{
    public class VehicleEventMergeOrderMethod
    {
        public List<T> OrdedCollection<T>(IEnumerable<T> toOrderCollection) where T : VehicleEvent
        {
            return new List<T>(toOrderCollection.OrderBy(i => i.BeginTime)
                                                .ThenBy(i => i.EndTime));
        }
    }
}
