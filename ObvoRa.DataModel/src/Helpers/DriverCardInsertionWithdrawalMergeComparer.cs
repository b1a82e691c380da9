/*
 * Treats two card insertion/withdrawal records as the same when their StartTime and
 * VehicleOdometerMidnightDate match, for use with set operations such as Distinct or Union. The
 * hash adds both fields' hashes, so equal records always hash alike.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Helpers
{
    public class DriverCardInsertionWithdrawalMergeComparer: IEqualityComparer<DriverCardInsertionWithdrawal>
    {
        public bool Equals(DriverCardInsertionWithdrawal x, DriverCardInsertionWithdrawal y)
        {
            return x.StartTime == y.StartTime && x.VehicleOdometerMidnightDate == y.VehicleOdometerMidnightDate;
        }

        public int GetHashCode(DriverCardInsertionWithdrawal obj)
        {
            return obj.StartTime.GetHashCode() + obj.VehicleOdometerMidnightDate.GetHashCode();
        }
    }
}
