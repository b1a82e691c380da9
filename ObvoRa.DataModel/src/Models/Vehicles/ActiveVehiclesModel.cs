/*
 * Filters driver activities down to those recorded on active vehicles. It keeps a per-instance
 * cache of vehicles by identification id, so each id is read from storage at most once. When the
 * constructor flag is false, GetActivitiesForActiveVehicles returns the same list instance
 * unfiltered.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Models.Vehicles
{
    public class ActiveVehiclesModel
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly Dictionary<int, Vehicle> _loadedVehicles;
        private readonly bool _onlyForActiveVehicles;

        public ActiveVehiclesModel(IUnitOfWorkFactory unitOfWorkFactory, bool onlyForActiveVehicles)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _loadedVehicles = new Dictionary<int, Vehicle>();
            _onlyForActiveVehicles = onlyForActiveVehicles;
        }

        public List<DriverActivity> GetActivitiesForActiveVehicles(List<DriverActivity> activities)
        {
            if (!_onlyForActiveVehicles)
                return activities;

            var activitiesForActiveVehicles = new List<DriverActivity>();
            foreach (var activity in activities)
            {
                // Activities whose vehicle is missing, has an id of 0 or less, or is inactive are
                // left out.
                if (GetVehicle(activity.VehicleIdentificationId)?.IsActive == true)
                    activitiesForActiveVehicles.Add(activity);
            }

            return activitiesForActiveVehicles;
        }

        public Vehicle GetVehicle(int vehicleIdentificationId)
        {
            // Ids of 0 or less return null without touching storage or the cache.
            if (vehicleIdentificationId <= 0)
                return null;
            if (!_loadedVehicles.ContainsKey(vehicleIdentificationId))
                _loadedVehicles[vehicleIdentificationId] = LoadVehicle(vehicleIdentificationId);
            return _loadedVehicles[vehicleIdentificationId];
        }

        private Vehicle LoadVehicle(int vehicleIdentificationId)
        {
            // Each cache miss opens its own unit of work, which is disposed right after the single
            // lookup.
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                Storage.VehicleStorage storage = new Storage.VehicleStorage(unitOfWork);
                return storage.GetVehicleByVehicleIdentificationId(vehicleIdentificationId);
            }
        }
    }
}
