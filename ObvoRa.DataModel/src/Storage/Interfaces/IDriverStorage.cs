/*
 * Internal driver storage: loads drivers in bulk or one by external id, numeric id or card
 * numbers, and adds them singly or as a list.
 */
using System.Collections.Generic;

using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Storage.Interfaces
{
    internal interface IDriverStorage
    {
        /// <summary>
        /// The true default is compiled into callers that go through this interface.
        /// </summary>
        ICollection<Driver> LoadAll(bool loadActiveOnly = true);

        Driver GetDriverEntityByExternalId(string transicsId);

        Driver Load(int driverId);

        Driver Load(IEnumerable<DriverCardNumber> driverCards);

        void Add(Driver driver);

        void AddOrUpdate(Driver driver);

        List<Driver> AddIfNotExist(List<Driver> drivers);
    }
}
