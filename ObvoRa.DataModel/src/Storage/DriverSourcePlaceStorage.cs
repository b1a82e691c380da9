/*
 * Persists a driver's places through the shared unit of work, converting each DriverPlace to an
 * entity before adding, updating or deleting it. Reads go through a new DriverPlacesStorage on the
 * same unit of work, which loads all places for the held driver, and the result is materialised as
 * a list. Before adding or updating, the driver must have a nonzero id. Deleting works from the
 * place ids alone. A null or empty collection leaves every write method without effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Storage.Interfaces;

namespace ObvoRa.DataModel.Storage
{
    public class DriverSourcePlaceStorage : IUserModifiedEventsStorage<DriverPlace>
    {
        private readonly IUnitOfWork _unitOfWork;

        public DriverSourcePlaceStorage(IUnitOfWork unitOfWork, Driver driver)
        {
            _unitOfWork = unitOfWork;
            Driver = driver;
        }

        public Driver Driver { get; private set; }

        public ICollection<DriverPlace> LoadUserModifiedEvents()
        {
            var driverPlacesStorage = new DriverPlacesStorage(_unitOfWork);

            return driverPlacesStorage.LoadAll(Driver).ToList();
        }

        public void AddRange(ICollection<DriverPlace> driverPlaces)
        {
            // An empty batch returns before the driver check, so it never throws.
            if (driverPlaces == null || !driverPlaces.Any()) return;
            
            ThrowExceptionIfNoDriverExist((int) Driver.DriverId);
            var lastDriverCardId = Driver.LastValidDriverCard?.DriverCardId;

            var driverPlacesEntities = driverPlaces.Select(activity => activity.ConvertToEntity()).ToList();
            // The entity id is reset to 0 on every converted place, so the added rows do not reuse
            // ids taken from the domain objects.
            driverPlacesEntities.ForEach(activity => { activity.DriverPlaceEntityId = 0; });
            _unitOfWork.DriverPlaces.Add(driverPlacesEntities);
        }

        public void UpdateRange(ICollection<DriverPlace> driverPlaces)
        {
            if (driverPlaces == null || !driverPlaces.Any()) return;

            ThrowExceptionIfNoDriverExist((int) Driver.DriverId);
            var lastDriverCardId = Driver.LastValidDriverCard?.DriverCardId;

            // Converted entities keep their original ids here, and each one is sent to Update on
            // its own.
            foreach (var activity in driverPlaces.Select(activity => activity.ConvertToEntity()))
            {
                _unitOfWork.DriverPlaces.Update(activity);
            }
        }

        public void DeleteRange(ICollection<DriverPlace> driverPlaces)
        {
            if (driverPlaces == null || !driverPlaces.Any()) return;

            // PlaceId is compared with DriverPlaceEntityId. For example, places 2 and 7 remove the
            // entities whose id is 2 or 7.
            var idsToDelete = driverPlaces.Select(x => x.PlaceId).ToList();

            _unitOfWork.DriverPlaces.DeleteByExpression(x => idsToDelete.Contains(x.DriverPlaceEntityId));
        }
        
        /// <summary>
        /// The check treats 0 as "no driver" and throws a plain Exception. Every other id is
        /// accepted.
        /// </summary>
        private void ThrowExceptionIfNoDriverExist(int driverId)
        {
            if (driverId == 0)
            {
                throw new Exception("W repozytorium brak kierowcy o podamym identyfikatorze");
            }
        }
    }
}
