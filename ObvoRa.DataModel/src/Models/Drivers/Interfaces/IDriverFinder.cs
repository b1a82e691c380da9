/*
 * Internal lookup of a driver by PESEL, or of loaded driver entities whose names match a source
 * driver within some tolerance.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Models.Drivers.Interfaces
{
    internal interface IDriverFinder
    {
        Driver FindDriverByPESEL(string pesel);
        IEnumerable<Driver> FindMatchingDriversByNamesWithTolerance(Driver sourceDriver, IList<DriverEntity> loadedDriversData);
    }
}
