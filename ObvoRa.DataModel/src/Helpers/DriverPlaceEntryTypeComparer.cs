/*
 * Orders driver places by truncated start time, breaking ties by entry type.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Helpers
{
    public class DriverPlaceEntryTypeComparer: IComparer<DriverPlace>
    {
        /// <summary>
        /// Not part of IComparer, so sorting never calls it; it holds exactly when Compare returns
        /// zero.
        /// </summary>
        public bool Equals(DriverPlace x, DriverPlace y)
        {
            return x.StartTimeTruncated == y.StartTimeTruncated && x.EntryType == y.EntryType;
        }

        public int GetHashCode(DriverPlace obj)
        {
            // Mixes both fields that Equals compares, so places it calls equal share a hash.
            return (obj.StartTimeTruncated.GetHashCode()*397)^obj.EntryType.GetHashCode();
        }

        public int Compare(DriverPlace x, DriverPlace y)
        {
            var timeComparison = x.StartTimeTruncated.CompareTo(y.StartTimeTruncated);

            if (timeComparison != 0)
            {
                return timeComparison;
            }

            return x.EntryType.CompareTo(y.EntryType);
        }
    }
}
