/*
 * Returns a new list of vehicle faults sorted by begin time and then end time, and leaves the
 * input sequence unchanged.
 */
using System.Collections.Generic;
using System.Linq;

using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Helpers
{
    public class VehicleFaultMergeOrderMethod
    {
        public List<T> OrdedCollection<T>(IEnumerable<T> toOrderCollection) where T : VehicleFault
        {
            return new List<T>(toOrderCollection.OrderBy(i => i.BeginTime)
                .ThenBy(i => i.EndTime));
        }

    }
}
