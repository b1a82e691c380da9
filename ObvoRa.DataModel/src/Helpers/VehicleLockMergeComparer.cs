/*
 * Treats two vehicle locks as equal when their lock begin time and vehicle identification id
 * match, and ignores every other field, so two locks starting at the same moment on one vehicle
 * count as one. The hash code is the sum of the hash codes of those two fields.
 */
using System.Collections.Generic;

using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Helpers
{
    public class VehicleLockMergeComparer : IEqualityComparer<VehicleLock>
    {
        #region Public Methods and Operators

        public bool Equals(VehicleLock x, VehicleLock y)
        {
            return x.LockBeginTime == y.LockBeginTime && x.VehicleIdentificationId == y.VehicleIdentificationId;
        }

        public int GetHashCode(VehicleLock obj)
        {
            int result = obj.LockBeginTime.GetHashCode() + obj.VehicleIdentificationId.GetHashCode();
            return result;
        }

        #endregion
    }
}
