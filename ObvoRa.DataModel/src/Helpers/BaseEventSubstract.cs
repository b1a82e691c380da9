/*
 * Computes the set difference of event collections: Substract returns the elements of the first
 * collection that are not found in the second, using a dedicated comparer. BaseEventMergeComparer
 * treats two events as equal when their start times match.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Helpers
{
    using Containers.DriverActivity.Abstracts;

    public static class BaseEventSubstract
    {
        public static List<T> Substract<T>(this ICollection<T> first, ICollection<T> second) where T : BaseEvent, IEquatable<T>
        {
            if (first == null && second == null)
            {
                return null;
            }

            if (first == null)
            {
                return new List<T>();
            }

            if (second == null)
            {
                return first.ToList();
            }

            // Except also drops repeated elements of first, so the result holds each distinct
            // element only once.
            return first.Except(second, new BaseEventSubstractComparer<T>()).ToList();
        }
    }

    public class BaseEventMergeComparer : IEqualityComparer<BaseEvent>
    {
        public bool Equals(BaseEvent x, BaseEvent y)
        {
            return x.StartTime == y.StartTime;
        }

        public int GetHashCode(BaseEvent obj)
        {
            return obj.StartTime.GetHashCode();
        }
    }
}
