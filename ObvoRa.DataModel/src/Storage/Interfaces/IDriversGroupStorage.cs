/*
 * Stores driver groups and their links to drivers; UpdateDriversGroup takes a whole collection for
 * one driver, while the two relation methods each change a single driver and group pair.
 */
using System.Collections.Generic;

using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Storage.Interfaces
{
    public interface IDriversGroupStorage
    {
        ICollection<DriversGroup> LoadAll();

        ICollection<DriversGroup> LoadAllDriverGroups(Driver driver);

        void UpdateDriversGroup(Driver driver, ICollection<DriversGroup> driverGroups);

        void AddRelationWithDriver(Driver relatedDriver, DriversGroup relatedGroup);

        void RemoveRelationWithDriver(Driver notRelatedDriver, DriversGroup notRelatedGroup);

        /// <summary>
        /// Saves the group itself, apart from its driver links.
        /// </summary>
        void AddOrUpdate(DriversGroup group);
    }
}
