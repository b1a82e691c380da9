/*
 * Merges two collections of driver place entries into one ordered list and reports what the merge
 * added and changed. Merge sorts both inputs and takes from the second only the entries the merge
 * comparer finds absent in the first. It appends them and passes the combined list to an ordering
 * step. GetElementsWithChangedOdometer then matches merged entries against the second input by a
 * header key of nation code, entry type, start time and end time, and fills zero odometer readings
 * from the second input.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ObvoRa.DataModel.Collections;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Helpers
{
    public static class DriverPlaceMerge
    {
        public static MergeResult<T> Merge<T>(ICollection<T> first, ICollection<T> second, DateTime maxDate) where T : DriverPlace
        {
            // Only the case where both inputs are null returns an empty result; a single null side
            // is treated as an empty list.
            if (first == null && second == null)
            {
                return new MergeResult<T>();
            }

            // zoradime podla zaciatku a konca 
            List<T> firstOrdered = first != null ? first.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList()
                : new List<T>();

            // zoradime podla zaciatku a konca a berieme len elementy zacinajuce pred koncom dna v ktorom sme robili update
            List<T> secondOrdered = second != null ? second.Where(x => x.StartTime < maxDate).OrderBy(i => i.StartTime)
                .ThenBy(i => i.EndTime).ToList()
                : new List<T>();

            DriverPlaceMergeComparer<T> comparer = new DriverPlaceMergeComparer<T>();

            // These added elements are the same instances that are returned in NewAddElements and
            // appended to the merged list.
            List<T> newAddedElements = secondOrdered.Except(firstOrdered, comparer).OrderBy(i => i.StartTime)
                            .ThenBy(i => i.EndTime)
                            .ToList();

            firstOrdered.AddRange(newAddedElements);

            BaseEventMergeOrderMethod<T> orderMethod = new BaseEventMergeOrderMethod<T>();
            List<T> mergedElements = orderMethod.OdredCollection(firstOrdered);
            return new MergeResult<T> { MergedElements = mergedElements, NewAddElements = newAddedElements, ChangedElements = GetElementsWithChangedOdometer(mergedElements, secondOrdered) };
        }

        /// <summary>
        /// Mutates matched merged entries. An entry whose odometer is 0 takes the second input's
        /// nonzero reading: 0 against 12345 becomes 12345 and is listed, while 500 against 600 is
        /// left as it is and not listed.
        /// </summary>
        private static List<T> GetElementsWithChangedOdometer<T>(ICollection<T> firstOrdered, ICollection<T> secondOrdered) where T : DriverPlace
        {
            List<T> changedElements = new List<T>();
            var secondOrderedDictionary = secondOrdered.ToDistinctDictionary(x => new DriverPlaceHeader(x));
            foreach (var firstElement in firstOrdered)
            {
                var firstHeader = new DriverPlaceHeader(firstElement);
                if (secondOrderedDictionary.TryGetValue(firstHeader, out var secondElement))
                {
                    if (firstElement.OdometerValue == 0 && firstElement.OdometerValue != secondElement.OdometerValue)
                    {
                        firstElement.OdometerValue = secondElement.OdometerValue;
                        changedElements.Add(firstElement);
                    }
                }
            }

            return changedElements;
        }

        /// <summary>
        /// Lookup key for matching entries across the two inputs, independent of instance identity
        /// and of the odometer value itself.
        /// </summary>
        private class DriverPlaceHeader
        {
            private readonly Int32 _nationCode;
            private readonly DriverPlace.PlaceEntryType _entryType;
            private readonly DateTime _startTime;
            private readonly DateTime _endTime;

            public DriverPlaceHeader(DriverPlace source)
            {
                _nationCode = source.NationCode;
                _entryType = source.EntryType;
                _startTime = source.StartTime;
                _endTime = source.EndTime;
            }

            public override bool Equals(object obj)
            {
                return Equals(obj as DriverPlaceHeader);
            }

            protected bool Equals(DriverPlaceHeader other)
            {
                return _nationCode == other._nationCode && _entryType == other._entryType && _startTime.Equals(other._startTime) && _endTime.Equals(other._endTime);
            }

            public override int GetHashCode()
            {
                // The 397 multiply-and-xor mix combines the four fields; unchecked lets the
                // multiplication wrap on overflow instead of throwing in a checked build context.
                unchecked
                {
                    var hashCode = _nationCode;
                    hashCode = (hashCode * 397) ^ (Int32)_entryType;
                    hashCode = (hashCode * 397) ^ _startTime.GetHashCode();
                    hashCode = (hashCode * 397) ^ _endTime.GetHashCode();
                    return hashCode;
                }
            }
        }
    }
}
