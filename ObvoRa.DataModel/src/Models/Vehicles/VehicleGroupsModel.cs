/*
 * Reads and changes vehicle groups and their links to vehicles by passing each call to a
 * VehiclesGroupStorage. Every method builds a new storage on the unit of work given at
 * construction, so the class keeps no state of its own between calls. The bulk UpdateGroups
 * overload compares the stored groups with a full list from the caller and applies the difference.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.Vehicles.Interfaces;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Models.Vehicles
{
    public class VehicleGroupsModel : IVehicleGroupsModel
    {
        /// <summary>
        /// Every storage created here shares this unit of work; the class never disposes it, so its
        /// lifetime stays with the caller.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        public VehicleGroupsModel(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public IList<VehiclesGroup> GetAllGroups()
        {
            VehiclesGroupStorage storage = new VehiclesGroupStorage(_unitOfWork);
            return storage.LoadAll().ToList();
        }

        public IList<VehiclesGroup> GetVehicleGroups(Vehicle vehicle)
        {
            VehiclesGroupStorage storage = new VehiclesGroupStorage(_unitOfWork);
            return storage.LoadAllVehicleGroups(vehicle).ToList();
        }

        /// <summary>
        /// Passes the vehicle and its chosen groups to the storage, which decides how the vehicle's
        /// memberships change.
        /// </summary>
        public void UpdateGroups(Vehicle vehicle, IList<VehiclesGroup> selectedGroups)
        {
            VehiclesGroupStorage storage = new VehiclesGroupStorage(_unitOfWork);
            storage.UpdateVehiclesGroup(vehicle, selectedGroups);
        }

        /// <summary>
        /// Treats the given list as the full wanted set of groups. It loads the stored groups and
        /// uses the extension methods to sort the difference into new, modified and deleted groups.
        /// </summary>
        public void UpdateGroups(IList<VehiclesGroup> vehicleGroups)
        {
            VehiclesGroupStorage storage = new VehiclesGroupStorage(_unitOfWork);
            ICollection<VehiclesGroup> oldVehiclesGroups = storage.LoadAll();

            ICollection<VehiclesGroup> newGroups = oldVehiclesGroups.GetNewGroups(vehicleGroups);
            ICollection<VehiclesGroup> modifiedGroups = oldVehiclesGroups.GetModifiedGroups(vehicleGroups);
            ICollection<VehiclesGroup> removedGroups = oldVehiclesGroups.GetDeletedGroups(vehicleGroups);

            // New and modified groups both go through AddOrUpdate, and only after that are the
            // groups missing from the given list deleted.
            newGroups.ForEach(storage.AddOrUpdate);
            modifiedGroups.ForEach(storage.AddOrUpdate);
            removedGroups.ForEach(storage.DeleteGroup);
        }
        
        /// <summary>
        /// Links one vehicle to one group through the storage without loading or changing the group
        /// itself.
        /// </summary>
        public void AddRelationWithVehicle(Vehicle vehicle, VehiclesGroup group)
        {
            VehiclesGroupStorage storage = new VehiclesGroupStorage(_unitOfWork);
            storage.AddRelationWithVehicle(vehicle, group);
        }

        public void RemoveRelationWithVehicle(Vehicle vehicle, VehiclesGroup group)
        {
            VehiclesGroupStorage storage = new VehiclesGroupStorage(_unitOfWork);
            storage.RemoveRelationWithVehicle(vehicle, group);
        }

        public void AddNewGroup(VehiclesGroup group)
        {
            VehiclesGroupStorage storage = new VehiclesGroupStorage(_unitOfWork);
            storage.AddNewGroup(group);
        }

        /// <summary>
        /// Deletes a single group directly, unlike the bulk UpdateGroups overload, which deletes
        /// only the groups missing from the given list.
        /// </summary>
        public void DeleteGroup(VehiclesGroup group)
        {
            VehiclesGroupStorage storage = new VehiclesGroupStorage(_unitOfWork);
            storage.DeleteGroup(group);
        }
    }
}
