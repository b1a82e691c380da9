/*
 * Equality comparer for Driver that hands both equality and hashing to Driver's own Equals and
 * GetHashCode.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Helpers
{
    public class DriverComparer : IEqualityComparer<Driver>
    {
        public bool Equals(Driver firstDriver, Driver secondDriver)
        {
            return firstDriver.Equals(secondDriver);
        }

        public int GetHashCode(Driver obj)
        {
            return obj.GetHashCode();
        }
    }
}
