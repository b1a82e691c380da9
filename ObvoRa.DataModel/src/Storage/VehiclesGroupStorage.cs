/*
 * Reads and writes vehicle groups through the unit of work, converting between stored group
 * entities and VehiclesGroup objects. Vehicle membership lives in separate join rows keyed by
 * vehicle id and group id. Reads eager-load those rows with their vehicles so converted groups
 * carry vehicle lists. The id of a newly added group is copied back onto its object by an
 * after-commit action, so GroupId is valid only after the unit of work commits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Base;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Storage.Interfaces;

namespace ObvoRa.DataModel.Storage
{
    public class VehiclesGroupStorage : IVehiclesGroupStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public VehiclesGroupStorage(IUnitOfWork unitOfWork)
        {
            if (unitOfWork == null)
            {
                throw new Exception("UnitOfWork nie może być nullem");
            }

            _unitOfWork = unitOfWork;
        }

        public ICollection<VehiclesGroup> LoadAll()
        {
            // Each group is loaded with its join rows and their vehicles, the query runs at
            // ToList, and then every entity is converted in memory.
            return _unitOfWork.VehiclesGroups.IncludeRelation(group => group.VehicleGroups.Select(entity => entity.Vehicle)).GetAll().ToList().Select(group =>
                                                                                                                                                     {
                                                                                                                                                         return group.ConvertToBusinessObject();
                                                                                                                                                     }).ToList();
        }

        public ICollection<VehiclesGroup> LoadAllVehicleGroups(Vehicle vehicle)
        {
            // Keeps the groups that have a join row whose VehicleEntityId equals the vehicle's id
            // cast to int; a vehicle in no group yields an empty list.
            var vehicleGroups = _unitOfWork.VehiclesGroups.IncludeRelation(group => group.VehicleGroups.Select(entity => entity.Vehicle)).GetAll().Where(group => group.VehicleGroups.Any(groupVehicle => groupVehicle.VehicleEntityId == (int)vehicle.VehicleId)).AsEnumerable();

            if (vehicleGroups == null)
            {
                return new List<VehiclesGroup>();
            }

            return vehicleGroups.Select(group => group.ConvertToBusinessObject()).ToList();
        }

        public VehiclesGroup Load(int groupId)
        {
            return GetEntity(groupId).ConvertToBusinessObject();
        }

        /// <summary>
        /// Returns the group with its join rows and vehicles loaded, or null when no group has that
        /// id.
        /// </summary>
        private VehiclesGroupEntity GetEntity(int groupId)
        {
            return _unitOfWork.VehiclesGroups.IncludeRelation(group => group.VehicleGroups.Select(entity => entity.Vehicle)).GetAll().FirstOrDefault(i => i.VehiclesGroupEntityId == groupId);
        }

        /// <summary>
        /// Makes the vehicle a member of exactly the stored groups listed, matched with Equals. For
        /// example, a vehicle now in A with vehicleGroups {B} loses its A row and gains a B row,
        /// and groups already right are untouched.
        /// </summary>
        public void UpdateVehiclesGroup(Vehicle vehicle, ICollection<VehiclesGroup> vehicleGroups)
        {
            foreach (var group in LoadAll())
            {
                if (vehicleGroups.Any(driverGroup => driverGroup.Equals(group)))
                {
                    if (group.Vehicles.Any(groupDriver => groupDriver.Equals(vehicle)) == false)
                    {
                        AddRelationWithVehicle(vehicle, group);
                    }
                }
                else if (group.Vehicles.Any(groupDriver => groupDriver.Equals(vehicle)))
                {
                    RemoveRelationWithVehicle(vehicle, group);
                }
            }
        }

        public void AddOrUpdate(VehiclesGroup group)
        {
            var groupEntity = group.ConvertToEntity();

            // A non-positive id marks a group that isn't stored yet, so it is added instead of
            // diffed.
            if (groupEntity.VehiclesGroupEntityId <= 0)
            {
                _unitOfWork.VehiclesGroups.Add(groupEntity);
                _unitOfWork.AddAfterCommitAction(() =>
                                                 {
                                                     group.GroupId = groupEntity.VehiclesGroupEntityId;
                                                 });
                _unitOfWork.StoreInMemoryChanges();
            }
            else
            {
                var existingGruop = GetEntity(groupEntity.VehiclesGroupEntityId);

                // A missing vehicle list on either side counts as empty, so the Except calls never
                // see null.
                var oldVehicles = existingGruop.ConvertToBusinessObject().Vehicles ?? new List<Vehicle>();
                var newVehicles = group.Vehicles ?? new List<Vehicle>();
                var vehicleComparer = new VehicleComparer();

                // Vehicles are diffed by VehicleComparer. For example, old {1, 2} and new {2, 3}
                // add a row for 3, delete the row for 1 and leave 2 alone.
                var driversToAdd = newVehicles.Except(oldVehicles, vehicleComparer).ToList();
                var driversToRemove = oldVehicles.Except(newVehicles, vehicleComparer).ToList();

                driversToAdd.ForEach(driver => AddRelationWithVehicle(driver, group));
                driversToRemove.ForEach(driver => RemoveRelationWithVehicle(driver, group));

                if (existingGruop.VehicleGroups != null)
                {
                    // Removed vehicles are also taken out of the loaded entity's join collection,
                    // so it matches the new list before UpdateOriginalEntity applies the converted
                    // values.
                    foreach (var vehicle in driversToRemove)
                    {
                        existingGruop.VehicleGroups.Where(i => i.Vehicle.VehicleEntityId == (int)vehicle.VehicleId).ToList().ForEach(delete => existingGruop.VehicleGroups.Remove(delete));
                    }
                }

                _unitOfWork.VehiclesGroups.UpdateOriginalEntity(existingGruop, groupEntity);
            }
        }

        public void AddRelationWithVehicle(Vehicle relatedVehicle, VehiclesGroup relatedGroup)
        {
            // relatedGroup.GroupId is used as it stands, so the group must already have its stored
            // id.
            _unitOfWork.VehiclesGroupsWithVehicles.Add(new VehiclesGroupEntityVehicleEntity { VehicleEntityId = (int)relatedVehicle.VehicleId, VehiclesGroupEntityId = relatedGroup.GroupId });
        }

        public void RemoveRelationWithVehicle(Vehicle notRelatedVehicle, VehiclesGroup notRelatedGroup)
        {
            _unitOfWork.VehiclesGroupsWithVehicles.DeleteByExpression(entity => entity.VehicleEntityId == (int)notRelatedVehicle.VehicleId && entity.VehiclesGroupEntityId == notRelatedGroup.GroupId);
        }

        public void RemoveRelationWithVehicleForAllGroups(Vehicle vehicle)
        {
            // Deletes this vehicle's join rows whatever group they point to.
            _unitOfWork.VehiclesGroupsWithVehicles.DeleteByExpression(entity => entity.VehicleEntityId == (int)vehicle.VehicleId);
        }

        public void AddNewGroup(VehiclesGroup group)
        {
            var groupEntity = group.ConvertToEntity();
            _unitOfWork.VehiclesGroups.Add(groupEntity);
            // Unlike AddOrUpdate, this doesn't call StoreInMemoryChanges.
            _unitOfWork.AddAfterCommitAction(() =>
                                             {
                                                 group.GroupId = groupEntity.VehiclesGroupEntityId;
                                             });
        }

        public void DeleteGroup(VehiclesGroup group)
        {
            // Join rows are deleted and the list emptied before conversion, so the deleted entity
            // carries no vehicle relations. Vehicles must not be null here.
            foreach (var vehicle in group.Vehicles)
            {
                RemoveRelationWithVehicle(vehicle, group);
            }

            group.Vehicles.Clear();
            var groupEntity = group.ConvertToEntity();
            _unitOfWork.VehiclesGroups.Delete(groupEntity);
        }
    }
}
