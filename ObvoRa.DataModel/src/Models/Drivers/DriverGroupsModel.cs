/*
 * Passes driver-group reads and writes straight to DriversGroupStorage, building a new storage
 * over the one injected unit of work for every call. No method here commits anything itself, so
 * when changes are persisted depends on that shared unit of work. Reads and single-item edits are
 * simple delegations, while the bulk UpdateGroups compares the stored groups with a supplied list.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Models.Drivers
{
    public class DriverGroupsModel : IDriverGroupsModel
    {
        private readonly IUnitOfWork _unitOfWork;

        public DriverGroupsModel(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public IList<DriversGroup> GetAllGroups()
        {
            var storage = new DriversGroupStorage(_unitOfWork);
            // Sorted by Name here, whereas GetDriverGroups keeps whatever order the storage
            // returns.
            return storage.LoadAll().OrderBy(x => x.Name).ToList();
        }

        public IList<DriversGroup> GetDriverGroups(Driver driver)
        {
            var storage = new DriversGroupStorage(_unitOfWork);
            return storage.LoadAllDriverGroups(driver).ToList();
        }

        public void UpdateGroups(Driver driver, IList<DriversGroup> selectedGroups)
        {
            var storage = new DriversGroupStorage(_unitOfWork);
            storage.UpdateDriversGroup(driver, selectedGroups);
        }

        public void UpdateGroups(IList<DriversGroup> driverGroups)
        {
            var storage = new DriversGroupStorage(_unitOfWork);

            // The full stored set is compared with driverGroups, treated as the desired state, and
            // split into new, changed and removed groups.
            var dbValues = storage.LoadAll();

            var groupsToAdd = dbValues.GetNewGroups(driverGroups);
            var groupsToModify = dbValues.GetModifiedGroups(driverGroups);
            var groupsToDelete = dbValues.GetDeletedGroups(driverGroups);

            // New and modified groups both go through AddOrUpdate, and deletions run only after
            // all additions and updates.
            groupsToAdd.ForEach(storage.AddOrUpdate);
            groupsToModify.ForEach(storage.AddOrUpdate);
            groupsToDelete.ForEach(storage.DeleteGroup);
        }

        public void AddRelationWithDriver(Driver driver, DriversGroup group)
        {
            var storage = new DriversGroupStorage(_unitOfWork);
            storage.AddRelationWithDriver(driver, group);
        }

        public void RemoveRelationWithDriver(Driver driver, DriversGroup group)
        {
            var storage = new DriversGroupStorage(_unitOfWork);
            storage.RemoveRelationWithDriver(driver, group);
        }

        public void AddNewGroup(DriversGroup group)
        {
            var storage = new DriversGroupStorage(_unitOfWork);
            storage.AddNewGroup(group);
        }

        public void DeleteGroup(DriversGroup group)
        {
            var storage = new DriversGroupStorage(_unitOfWork);
            storage.DeleteGroup(group);
        }
    }
}
