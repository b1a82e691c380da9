/*
 * Decides whether a driver activity belongs to an active vehicle, and caches each vehicle's state
 * by id so storage is asked at most once per id until Refresh clears the cache.
 * IsActivityForActiveVehicle first lets through every manual entry except a one-minute Work entry,
 * then defers to IsActiveVehicle. IsActiveVehicle treats ids of zero or below as active and reads
 * any other id's state through a connection from the unit-of-work factory.
 */
using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Containers.DriverActivity
{
	/// <summary>
	/// Used to detect activities for active vehicles (needed to supress reporting for non-active vehicles)
	/// </summary>
	public class DriverActivityForActiveVehicleValidator : IDriverActivityForActiveVehicleValidator
	{
		private readonly IUnitOfWorkFactory _unitOfWorkFactory;
		/// <summary>
		/// Holds each looked-up vehicle identification id and its active state; entries stay until
		/// Refresh.
		/// </summary>
		private readonly Dictionary<int, bool> _vehiclesStates;

		public DriverActivityForActiveVehicleValidator(IUnitOfWorkFactory unitOfWorkFactory)
		{
			_unitOfWorkFactory = unitOfWorkFactory;
			_vehiclesStates = new Dictionary<int, bool>();
		}

		public void Refresh()
		{
			_vehiclesStates.Clear();
		}

		public bool IsActiveVehicle(int vehicleIdentificationId)
		{
			// Such ids are never looked up or cached and always count as active.
			if (vehicleIdentificationId <= 0)
			{
				return true;
			}

			if (!_vehiclesStates.ContainsKey(vehicleIdentificationId))
			{
				_vehiclesStates[vehicleIdentificationId] = IsVehicleActive(vehicleIdentificationId);
			}

			return _vehiclesStates[vehicleIdentificationId];
		}

		public bool IsActivityForActiveVehicle(DriverActivity activity)
		{
            if (activity == null)
				return false;
            
            if (activity.ManualEntry)
            {
                // A manual 2-minute Work entry returns true here, while a manual 1-minute Work
                // entry goes on to the vehicle check below.
                if (activity.Type != DriverActivity.ActivityTypes.Work || activity.Duration != new System.TimeSpan(0,1,0))
                    return true;
            }

            return IsActiveVehicle(activity.VehicleIdentificationId);
		}

		private bool IsVehicleActive(int vehicleIdentificationId)
		{
			// A connection is opened and disposed for each id that is not yet cached.
			using (var connection = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
			{
				var vehicleStorage = new VehicleStorage(connection);
				return vehicleStorage.IsVehicleActive(vehicleIdentificationId);
			}
		}
	}
}
