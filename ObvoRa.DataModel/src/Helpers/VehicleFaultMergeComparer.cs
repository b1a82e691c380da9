/*
 * Treats two vehicle faults as equal when begin time, end time and vehicle identification id all
 * match. It hashes by summing those three hash codes, so equal faults get equal hashes, and it
 * reads both arguments directly, so neither may be null.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Helpers
{
    public class VehicleFaultMergeComparer : IEqualityComparer<VehicleFault>
    {
        public bool Equals(VehicleFault x, VehicleFault y)
        {
            return x.BeginTime == y.BeginTime && x.EndTime == y.EndTime &&
                   x.VehicleIdentificationId == y.VehicleIdentificationId;
        }

        public int GetHashCode(VehicleFault obj)
        {
            return obj.BeginTime.GetHashCode() + obj.EndTime.GetHashCode() + obj.VehicleIdentificationId.GetHashCode();
        }
    }
}
