/*
 * Treats driver places as duplicates when truncated start and end times, entry type and nation
 * code all match. The hash mixes the same four fields with 397 multipliers and XOR, so places that
 * compare equal hash alike.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Helpers
{
    public class DriverPlaceMergeComparer<T>: IEqualityComparer<T> where T : DriverPlace
    {
        public bool Equals(T x, T y)
        {
            return x.StartTimeTruncated == y.StartTimeTruncated && x.EndTimeTruncated == y.EndTimeTruncated && x.EntryType == y.EntryType && x.NationCode == y.NationCode;
        }

        public int GetHashCode(T obj)
        {
            return (((obj.StartTimeTruncated.GetHashCode()*397^obj.EndTimeTruncated.GetHashCode())*397^obj.EntryType.GetHashCode())*397)^obj.NationCode.GetHashCode();
        }
    }
}
