/*
 * Treats two GPS records as equal when their arrival date, vehicle id and driver id all match,
 * with a missing vehicle or driver counting as a null id. The hash sums those three parts' hashes.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Gps;

namespace ObvoRa.DataModel.Helpers
{
    public class GpsDataForNawigatorComparer : IEqualityComparer< GpsData >
    {
        #region Implementation of IEqualityComparer<in GpsData>

        public bool Equals( GpsData x, GpsData y )
        {
            return x.ArriveDate == y.ArriveDate
                   && ( x.Vehicle?.VehicleId?.Value == y.Vehicle?.VehicleId?.Value
                        && x.Driver?.DriverId?.Value == y.Driver?.DriverId?.Value );
        }

        public int GetHashCode( GpsData obj )
        {
            return obj.ArriveDate.GetHashCode() + ( obj.Vehicle?.VehicleId?.GetHashCode() ?? 0 ) + ( obj.Driver?.DriverId?.GetHashCode() ?? 0 );
        }

        #endregion
    }
}
