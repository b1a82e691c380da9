/*
 * Equality comparer for Vehicle that hands both equality and hashing to Vehicle's own Equals and
 * GetHashCode, adding no rule of its own.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Helpers
{
    public class VehicleComparer : IEqualityComparer<Vehicle>
    {
        public bool Equals(Vehicle firstVehicle, Vehicle secondVehicle)
        {
            return firstVehicle.Equals(secondVehicle);
        }

        public int GetHashCode(Vehicle obj)
        {
            return obj.GetHashCode();
        }
    }
}
