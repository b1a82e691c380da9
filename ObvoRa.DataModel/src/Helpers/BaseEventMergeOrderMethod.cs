/*
 * Returns a new list of the events sorted by StartTime and then EndTime. OrderBy is stable, so
 * events with equal times keep their input order.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Helpers
{
    public class BaseEventMergeOrderMethod<T>:IMergeOrderMethod<T> where T : BaseEvent
    {
        public List<T> OdredCollection(IEnumerable<T> toOrderCollection)
        {
            return new List<T>(toOrderCollection.OrderBy(i => i.StartTime).ThenBy(i=>i.EndTime));
        }


    }
}
