/*
 * Reports whether a driver belongs to a group: a null driver, group or driver list counts as not a
 * member, and members are matched with Equals.
 */
using System;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Extensions
{
    public static class DriversGroupSearchExtension
    {
        public static bool IsDriverInGroup(this DriversGroup driversGroup, Driver driver)
        {
            if (driver == null || driversGroup == null)
            {
                return false;
            }

            if (driversGroup.Drivers == null)
            {
                return false;
            }

            return driversGroup.Drivers.Any(driverInGroup => driverInGroup.Equals(driver));
        }
    }
}
