/*
 * Strategy that orders a sequence of events derived from BaseEvent into a list.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;

namespace ObvoRa.DataModel.Interfaces
{
    public interface IMergeOrderMethod<T>
        where T : BaseEvent
    {
        List<T> OdredCollection(IEnumerable<T> toOrderCollection);
    }
}
