/*
 * Fits the generic CommonLoadModel to drivers read from cards or files: it orders them, skips
 * workshop cards by default, trims old activity data and decides which activity days are new or
 * already stored. Imported DriverLarge objects are matched to stored drivers by card number and
 * merged, and each result is flagged as changed or not. For each driver it also works out which
 * vehicles in its activities are not yet stored and passes the added or removed ones to
 * VehicleLoadModel. That last step needs VehicleLoadModel to be set, and its per-driver state
 * lives in the related-objects collection, which ClearContent resets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.CardReading.Interfaces;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Models.CardReading
{
    public class DriverLoadModel: CommonLoadModel<DriverLarge, Driver>, IDriverLoadModel
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        /// <summary>
        /// Remembers which vehicles have already been passed to VehicleLoadModel for each driver,
        /// so that Actualize can report only what was added or removed.
        /// </summary>
        private RelatedObjectsCollection<Driver, Containers.Vehicle.Vehicle> _relatedObjectsCollection;

        public DriverLoadModel(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _relatedObjectsCollection = new RelatedObjectsCollection<Driver, Containers.Vehicle.Vehicle>();
        }

        /// <summary>
        /// Must be assigned before SupplyRelatedLoadModelWithRelatedObjects runs, which calls it
        /// without a null check.
        /// </summary>
        public IVehicleLoadModel VehicleLoadModel { get; set; }

        public override void ClearContent()
        {
            // Reset along with the base content, so vehicles offered for drivers of an earlier
            // load are not compared against the new load.
            _relatedObjectsCollection = new RelatedObjectsCollection<Driver, Containers.Vehicle.Vehicle>();
            base.ClearContent();
        }


        #region Implementation of abstracts

        /// <summary>
        /// Thirty days kept before the restriction time when activity data is trimmed.
        /// </summary>
        private static readonly TimeSpan AcitivtyRestrictReserve = new TimeSpan(30, 0, 0, 0);

        protected override List<DriverLarge> GetOrderedObjects()
        {
            // Drivers with the most cards come first.
            return Objects.OrderByDescending(x => x.Driver.DriverCards.Count()).ToList();
            
        }

        protected override bool IsIgnoredByDefault(Driver driver)
        {
            // A driver with no card number is never ignored by default; otherwise only workshop
            // cards are skipped.
            if(driver?.CardNumber == null)
            {
                return false;
            }
            return driver.CardNumber.IsWorkshopCard;
        }

        protected override DriverLarge RestrictObjectData(DriverLarge objectLarge, DateTime? sinceRestrict)
        {
            // MinValue counts as no restriction; subtracting the reserve from it would also fall
            // below DateTime's range and throw.
            if(sinceRestrict == null || sinceRestrict == DateTime.MinValue)
            {
                return objectLarge;
            }
            // For example, a restriction time T keeps data from T minus 30 days onward.
            DateTime sinceRestrictWithReserve = sinceRestrict.Value - AcitivtyRestrictReserve;
            
            return objectLarge.CutToDate(sinceRestrictWithReserve);
        }

        protected override bool IsObjectRelatedOnly(DriverLarge objectLarge)
        {
            return objectLarge.IsShadow();
        }

        protected override DateTime? GetObjectRestrictionDate(Driver driver)
        {
            return driver.WorkingStartTime;
        }

        protected override void SetObjectRestrictionDate(DriverLarge objectLarge, DateTime? restrictionDate)
        {
            objectLarge.Driver.WorkingStartTime = restrictionDate;
        }

        protected override List<DateTime> GetNewLoadedDays(Driver driver)
        {
            var driverLarge = GetDetails(driver);
            if(driverLarge != null && driverLarge.DriverActivities != null)
            {
                // Distinct calendar days of activity starts: activities starting at 08:00 and
                // 22:00 on one day and at 01:00 the next give two days.
                return driverLarge.DriverActivities.GroupBy(i => i.StartTime.Date).Select(i => i.First().StartTime.Date).ToList();
            }

            return new List<DateTime>();
        }

        protected override List<DateTime> GetAlreadyInStorageDays(Driver driver)
        {
            // Asks storage for the days it already holds for this driver, using a short-lived unit
            // of work.
            using(IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var driverActivityStorage = new DriverActivityStorage(unitOfWork);
                return driverActivityStorage.GetActivityDays(driver);
            }
        }

        /// <summary>
        /// A null originalObjectId falls back to the object's own driver. Without an existing
        /// driver, that driver is kept as is. Otherwise its cards are marked as attached by the
        /// user before being merged into the existing driver.
        /// </summary>
        protected override Driver AssignAndMerge(DriverLarge objectLarge, Driver originalObjectId, Driver existingObjectId)
        {
            if(originalObjectId == null)
            {
                originalObjectId = objectLarge.Driver;
            }
            
            if(existingObjectId == null)
            {
                objectLarge.Driver = originalObjectId;
                return originalObjectId;
            }

            foreach(var driverCard in originalObjectId.DriverCards)
            {
                driverCard.IsAttachedByUser = true;
            }
            
            // objectLarge now carries the merged driver, but the method still returns the original
            // one.
            var mergedDriver = existingObjectId.MergeDriverInDriverLarge(originalObjectId);
            objectLarge.Driver = mergedDriver;
            return originalObjectId;
        }

        /// <summary>
        /// Existing objects start as unchanged. Each new object is matched to a stored driver by
        /// card number, falling back to its own driver, and then compared with the list built so
        /// far. Because the list grows during the loop, two new objects for the same driver in one
        /// batch end up in one merged entry.
        /// </summary>
        public override IEnumerable<ObjectLargeChanged> MergeObjects(IEnumerable<DriverLarge> existingLargeObjects, IEnumerable<DriverLarge> newLargeObjects)
        {
            var mergedObjects = new List<ObjectLargeChanged>();
            mergedObjects.AddRange(existingLargeObjects.Select(objectLarge => new ObjectLargeChanged() { ObjectLarge = objectLarge, Changed = false }));
            foreach(DriverLarge newLargeObject in newLargeObjects)
            {
                var existingObjectInStorage = GetExistingObjectFromStorage(newLargeObject.Driver);
                if(existingObjectInStorage == null)
                {
                    existingObjectInStorage = newLargeObject.Driver;
                }
                ObjectLargeChanged mergedLargeObject = mergedObjects.FirstOrDefault(i => i.ObjectLarge.Driver.IsTheSame(existingObjectInStorage));
                if(mergedLargeObject != null)
                {
                    DriverLargeExtension.DriverLargeMerged merged = mergedLargeObject.ObjectLarge.Merge(newLargeObject);
                    mergedLargeObject.ObjectLarge = merged.DriverLarge;
                    // OR-ing keeps an entry flagged once any merge into it has changed it.
                    mergedLargeObject.Changed |= merged.Changed;
                }
                else
                {
                    // An object with no match is always counted as changed.
                    mergedLargeObject = new ObjectLargeChanged() { ObjectLarge = newLargeObject, Changed = true };
                    mergedObjects.Add(mergedLargeObject);
                }
            }

            return mergedObjects;
        }

        public override Driver GetExistingObjectFromStorage(Driver objectToGet)
        {
            using(IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var driverStorage = new DriverStorage(unitOfWork);
                // Looks up the stored driver by all the card numbers of the given driver.
                return driverStorage.Load(objectToGet.DriverCards.Select(i => i.CardNumber));
            }
        }

        public override void SupplyRelatedLoadModelWithRelatedObjects(DriverLarge objectLarge)
        {
            // Vehicles named in the driver's activities, ordered by registration number; only
            // those that VehicleStorage cannot load are kept.
            var objectsToLook = VehicleFromDriverActivityParser.GetActivityRelatedVehicles(objectLarge).ToList().OrderBy(i => i.RegistrationNumber.Value).ToList();
            var realVehicles = new List<Containers.Vehicle.Vehicle>();
            using(IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var vehicleStrorage = new VehicleStorage(unitOfWork);
                foreach(Containers.Vehicle.Vehicle vehicle in objectsToLook)
                {
                    if(vehicleStrorage.Load(vehicle.RegistrationNumber) == null)
                    {
                        realVehicles.Add(vehicle);
                    }
                }
            }


            // Compares this driver's vehicle set with the set passed before, so VehicleLoadModel
            // receives only what was added or removed.
            RelatedObjectsCollection<Driver, Containers.Vehicle.Vehicle>.ActualizeResult result = _relatedObjectsCollection.Actualize(objectLarge.Driver, realVehicles);

            // Each vehicle is wrapped in a new VehicleLarge that has only its Vehicle set.
            VehicleLoadModel.AddRelated(result.AddRelated.Select(i => new VehicleLarge() { Vehicle = i}));
            VehicleLoadModel.RemoveRelated(result.RemoveReleted.Select(i => new VehicleLarge() { Vehicle = i }));
        }

        #endregion Implementation of abstracts
    }
}
