/*
 * Equality comparer for events that passes Equals to the type's own IEquatable implementation and
 * hashes by XOR of StartTime and EndTime, so events it treats as equal must share both times.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;

namespace ObvoRa.DataModel.Helpers
{
    public class BaseEventSubstractComparer<T> : IEqualityComparer<T> where T : BaseEvent, System.IEquatable<T>
    {
        public bool Equals(T x, T y)
        {
            return ((System.IEquatable<T>)x).Equals(y);
        }

        public int GetHashCode(T obj)
        {
            var startTimeHash = obj.StartTime.GetHashCode();
            var endTimeHash = obj.EndTime.GetHashCode();
            return startTimeHash ^ endTimeHash;
        }
    }
}
