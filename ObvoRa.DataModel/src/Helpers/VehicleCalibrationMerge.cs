/*
 * Merges two vehicle calibration lists by appending the entries of the second that have no
 * content-equal entry in the first. It reports the combined list and the added entries.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Helpers
{
    public static class VehicleCalibrationMerge
    {
        public static MergeResult<VehicleCalibrationData> Merge(List<VehicleCalibrationData> first, List<VehicleCalibrationData> second)
        {
            if (first == null && second == null)
            {
                return new MergeResult<VehicleCalibrationData>();
            }
            // When first is not null it is the caller's own list, so the AddRange below extends it
            // in place and MergedElements is that same list.
            var firstCollection = first ?? new List<VehicleCalibrationData>();
            var secondCollection = second ?? new List<VehicleCalibrationData>();

            var comparer = new VehicleCalibrationMergeComparer();
            // Except also collapses repeats within second.
            var newAddedElements = secondCollection.Except(firstCollection, comparer).ToList();
            firstCollection.AddRange(newAddedElements);
            return new MergeResult<VehicleCalibrationData> { MergedElements = firstCollection, NewAddElements = newAddedElements };
        }
    }

    public class VehicleCalibrationMergeComparer : IEqualityComparer<VehicleCalibrationData>
    {
        public bool Equals(VehicleCalibrationData first, VehicleCalibrationData second)
        {
            return first.ContentEquals(second);
        }

        public int GetHashCode(VehicleCalibrationData obj)
        {
            return obj.GetHashCode();
        }
    }
}
