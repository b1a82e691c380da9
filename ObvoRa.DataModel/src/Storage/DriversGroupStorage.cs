/*
 * Stores groups of drivers through a unit of work, translating between group entities and
 * DriversGroup business objects and keeping the driver-to-group link rows in step. Reads include
 * each group's link rows and their drivers, then convert the entities to business objects. Writes
 * go through the unit of work: a new group gets its generated id copied back by an after-commit
 * action, and membership changes add or delete link rows matched on driver id and group id. The
 * link methods need DriverId and GroupId to be set already.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Storage.Interfaces;

namespace ObvoRa.DataModel.Storage
{
    public class DriversGroupStorage : IDriversGroupStorage
    {
        /// <summary>
        /// The one unit of work that every query and change in this storage goes through.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        public DriversGroupStorage(IUnitOfWork unitOfWork)
        {
            if(unitOfWork == null) {throw new Exception("UnitOfWork nie może być nullem");}

            _unitOfWork = unitOfWork;
        }

        public ICollection<DriversGroup> LoadAll()
        {
            // The include brings in each group's link rows and linked drivers, so the converted
            // groups carry their Drivers; the first ToList loads the entities before conversion
            // runs in memory.
            return _unitOfWork.DriversGroups
                .IncludeRelation(group => group.DriverGroups.Select(entity => entity.Driver))
                .GetAll()
                .ToList()
                .Select(group => group.ConvertToBusinessObject())
                .ToList();
        }

        public ICollection<DriversGroup> LoadAllDriverGroups(Driver driver)
        {
            // Keeps only groups with a link row whose driver id equals driver.DriverId.
            var driverGroupsEntity = _unitOfWork.DriversGroups
                .IncludeRelation(group => group.DriverGroups.Select(entity => entity.Driver))
                .GetAll().Where(group => group.DriverGroups.Any(driverGroup => driverGroup.DriverEntityId == driver.DriverId))
                .AsEnumerable();

            if (driverGroupsEntity == null)
            {
                return new List<DriversGroup>();
            }

            return driverGroupsEntity.Select(group => group.ConvertToBusinessObject()).ToList();
        }

        public DriversGroup Load(int groupId)
        {
            return GetEntity(groupId).ConvertToBusinessObject();
        }

        /// <summary>
        /// FirstOrDefault gives null when no group has this id.
        /// </summary>
        private DriversGroupEntity GetEntity(int groupId)
        {
            return _unitOfWork.DriversGroups
                .IncludeRelation(group => group.DriverGroups.Select(entity => entity.Driver))
                .GetAll()
                .FirstOrDefault(i => i.DriversGroupEntityId == groupId);
        }

        /// <summary>
        /// Makes the driver a member of exactly the listed groups, matching with Equals. Example:
        /// driver in groups 1 and 2, list holds 2 and 3, so the link to 1 is removed, a link to 3
        /// is added and group 2 is left alone.
        /// </summary>
        public void UpdateDriversGroup(Driver driver, ICollection<DriversGroup> driverGroups)
        {
            foreach (var group in this.LoadAll())
            {
                if (driverGroups.Any(driverGroup => driverGroup.Equals(group)))
                {
                    if (group.Drivers.Any(groupDriver => groupDriver.Equals(driver)) == false)
                    {
                        this.AddRelationWithDriver(driver, group);
                    }
                }
                else
                {
                    if (group.Drivers.Any(groupDriver => groupDriver.Equals(driver)))
                    {
                        this.RemoveRelationWithDriver(driver, group);
                    }
                }
            }
        }

        public void AddOrUpdate(DriversGroup group)
        {
            var groupEntity = group.ConvertToEntity();

            // An id of zero or below marks a group not yet stored; its generated id reaches the
            // business object only after commit.
            if (groupEntity.DriversGroupEntityId <= 0)
            {
                _unitOfWork.DriversGroups.Add(groupEntity);
                _unitOfWork.AddAfterCommitAction(
                     () =>
                     {
                         group.GroupId = groupEntity.DriversGroupEntityId;
                     });
                _unitOfWork.StoreInMemoryChanges();
                return;
            }

            
            // For a stored group, membership is reconciled by two set differences under
            // DriverComparer. Example: stored {A,B} and new {B,C} give add {C} and delete {A}.
            var existingGruop = this.GetEntity(groupEntity.DriversGroupEntityId);
            var existingDrivers = existingGruop.ConvertToBusinessObject().Drivers ?? new List<Driver>();
            var drivers = group.Drivers ?? new List<Driver>();
            var driverComparer = new DriverComparer();
            var entitiesAdd = drivers.Except(existingDrivers, driverComparer).ToList();
            var entitiesDelete = existingDrivers.Except(drivers, driverComparer).ToList();

            entitiesAdd.ForEach(driver => this.AddRelationWithDriver(driver, group));
            entitiesDelete.ForEach(driver => this.RemoveRelationWithDriver(driver, group));
            // Removed drivers are also taken out of the loaded entity's link collection before its
            // values are updated from the converted group.
            if (existingGruop.DriverGroups != null)
            {
                foreach (var driver in entitiesDelete)
                {
                    existingGruop.DriverGroups.Where(i => i.Driver.DriverEntityId == driver.DriverId)
                        .ToList()
                        .ForEach(delete => existingGruop.DriverGroups.Remove(delete));
                }
            }

            _unitOfWork.DriversGroups.UpdateOriginalEntity(existingGruop, groupEntity);
        }

        /// <summary>
        /// Adds one link row built from both ids without checking for an existing row, so callers
        /// test membership first, as UpdateDriversGroup and AddOrUpdate do.
        /// </summary>
        public void AddRelationWithDriver(Driver relatedDriver, DriversGroup relatedGroup)
        {
            _unitOfWork.DriversGroupsWithDrivers.Add(new DriversGroupEntityDriverEntity
            {
                DriverEntityId = relatedDriver.DriverId,
                DriversGroupEntityId = relatedGroup.GroupId
            });
        }

        public void RemoveRelationWithDriver(Driver notRelatedDriver, DriversGroup notRelatedGroup)
        {
            _unitOfWork.DriversGroupsWithDrivers.DeleteByExpression(entity =>
                    entity.DriverEntityId == notRelatedDriver.DriverId
                    && entity.DriversGroupEntityId == notRelatedGroup.GroupId
            );
        }

        /// <summary>
        /// Deletes every link row of this driver, whatever the group.
        /// </summary>
        public void RemoveRelationWithDriverForAllGroups(Driver driver)
        {
            _unitOfWork.DriversGroupsWithDrivers.DeleteByExpression(entity =>
                    entity.DriverEntityId == driver.DriverId
            );
        }

        /// <summary>
        /// Unlike AddOrUpdate, this adds without checking the id and without calling
        /// StoreInMemoryChanges.
        /// </summary>
        public void AddNewGroup(DriversGroup group)
        {
            var groupEntity = group.ConvertToEntity();
            _unitOfWork.DriversGroups.Add(groupEntity);
            _unitOfWork.AddAfterCommitAction(
                () =>
                {
                    group.GroupId = groupEntity.DriversGroupEntityId;
                });
        }

        /// <summary>
        /// Deletes the link row for each driver on the group, clears the caller's Drivers
        /// collection, then converts the emptied group and deletes that entity; group.Drivers must
        /// not be null.
        /// </summary>
        public void DeleteGroup(DriversGroup group)
        {
            foreach (var driver in group.Drivers)
            {
                RemoveRelationWithDriver(driver, group);
            }
            group.Drivers.Clear();
            var groupEntity = group.ConvertToEntity();
            _unitOfWork.DriversGroups.Delete(groupEntity);
        }
    }
}
