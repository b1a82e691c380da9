/*
 * Loads a vehicle's stored places for a time range and adjusts them against the caller's
 * vehicle-source activities before returning them. Each call opens its own unit of work with
 * tracking switched off and reads through a VehiclePlacesStorage. It then hands the resulting
 * list, together with the activities, to DriverPlaceFix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Activities
{
   public class VehicleSourcePlacesLoader : IVehicleSourcePlacesLoader
   {
      private readonly IUnitOfWorkFactory _unitOfWorkFactory;

      public VehicleSourcePlacesLoader(IUnitOfWorkFactory unitOfWorkFactory)
      {
         _unitOfWorkFactory = unitOfWorkFactory;
      }

      /// <summary>
      /// Load vehicle driver places
      /// </summary>
      /// <param name="vehicle">Vehicle</param>
      /// <param name="startTime">start time</param>
      /// <param name="endTime">end time</param>
      /// <param name="activities">vehicle sources activities</param>
      /// <returns></returns>
      public List<VehicleSourcePlace> LoadVehiclePlaces(Vehicle vehicle, DateTime startTime, DateTime endTime, List<VehicleSourceDriverActivity> activities)
      {
         using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
         using (unitOfWork.SetNoTracking())
         {
            var placesStorage = new VehiclePlacesStorage(unitOfWork);

            // ToList reads the places while the unit of work is still open and gives
            // FixManualEntryDriverPlace a concrete list to work on. That same list instance is the
            // one the method returns.
            var places = placesStorage.Load(vehicle, startTime, endTime).ToList();

            var driverPlaceFix = new DriverPlaceFix();
            driverPlaceFix.FixManualEntryDriverPlace(activities, places);

            return places;
         }
      }
   }
}
