/*
 * Loads vehicles in a card-reading flow and keeps the driver load model in step with them.
 * Incoming vehicles are merged with ones already held, and existing rows are looked up in storage
 * through a unit of work opened per call. Drivers found in a vehicle's activities are passed on as
 * related objects, but only those not yet stored. The base class drives the remaining steps
 * through the overridden hooks, which use the purchase date as the restriction date.
 * DriverLoadModel must be assigned before related objects are supplied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.CardReading.Interfaces;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Models.CardReading
{
    public class VehicleLoadModel : CommonLoadModel<VehicleLarge, Vehicle>, IVehicleLoadModel
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        /// <summary>
        /// Remembers which drivers were last reported as related to each vehicle, so later calls
        /// can tell the driver model what to add and what to drop.
        /// </summary>
        private RelatedObjectsCollection<Vehicle, Driver> _relatedObjectsCollection;

        public VehicleLoadModel(IUnitOfWorkFactory unitOfWorkFactory)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _relatedObjectsCollection = new RelatedObjectsCollection<Vehicle, Driver>();
            
        }

        public IDriverLoadModel DriverLoadModel { get; set; }

        public override void ClearContent()
        {
            // Reset before the base clear so stale vehicle–driver links do not survive into the
            // next load.
            _relatedObjectsCollection = new RelatedObjectsCollection<Vehicle, Driver>();
            base.ClearContent();
        }
        
        public override IEnumerable<ObjectLargeChanged> MergeObjects(IEnumerable<VehicleLarge> existingLargeObjects, IEnumerable<VehicleLarge> newLargeObjects)
        {
            var result = new List<ObjectLargeChanged>();
            // Objects already held start as unchanged; only a merge or a new addition marks them
            // changed.
            result.AddRange(existingLargeObjects.Select(objectLarge => new ObjectLargeChanged { ObjectLarge = objectLarge,  Changed = false }));

            foreach (var newLarge in newLargeObjects)
            {
                // The search also covers entries added earlier in this loop, so two matching new
                // vehicles are merged into one entry. For example, with existing A and new A′, B,
                // B′: A′ merges into A, B is added as changed, and B′ merges into B.
                var existingItem = result.FirstOrDefault(i => i.ObjectLarge.Vehicle.IsTheSame(newLarge.Vehicle));

                if (existingItem!=null)
                {
                    var merged = existingItem.ObjectLarge.Merge(newLarge);
                    existingItem.ObjectLarge = merged.VehicleLarge;
                    // The OR keeps a changed flag once it has been set by an earlier merge.
                    existingItem.Changed |= merged.Changed;
                }
                else
                {
                    existingItem = new ObjectLargeChanged { ObjectLarge = newLarge, Changed = true };
                    result.Add(existingItem);
                }
            }
            return result;
        }

        public override Vehicle GetExistingObjectFromStorage(Vehicle objectToGet)
        {
            // The unit of work is disposed as soon as the load returns.
            using (var UoW = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var drivers = new VehicleStorage(UoW);
                return drivers.Load(objectToGet.RegistrationNumber);
            }
        }


        public override void SupplyRelatedLoadModelWithRelatedObjects(VehicleLarge objectLarge)
        {
            var drivers = DriverFromVehicleActivityParser.GetActivityRelatedDrivers(objectLarge).ToList();

            // Sorting by surname fixes the order in which drivers reach the relation collection
            // and the driver model.
            var driveLarges = drivers.OrderBy(i => i.Surname).ToList();
            var filteredList = new List<Driver>();

            using (var UoW = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var storage = new DriverStorage(UoW);
                foreach (var item in driveLarges)
                {
                    var stored = storage.Load(item.DriverCards.Select(i=>i.CardNumber));
                    // Only drivers with no stored match for their card numbers stay as related
                    // objects.
                    if (stored == null)
                    {
                        filteredList.Add(item);                        
                    }
                }
            }

            // Compares the filtered list with what was recorded for this vehicle and yields the
            // drivers to add and to remove.
            var actualizeResult = _relatedObjectsCollection.Actualize(objectLarge.Vehicle, filteredList);

            DriverLoadModel.AddRelated(actualizeResult.AddRelated.Select(i => new DriverLarge {Driver = i}));
            DriverLoadModel.RemoveRelated(actualizeResult.RemoveReleted.Select(i => new DriverLarge {Driver = i}));
        }

        protected override VehicleLarge RestrictObjectData(VehicleLarge objectLarge, DateTime? sinceRestrict)
        {
            // With no restriction date, the object is returned whole.
            if (!sinceRestrict.HasValue)
                return objectLarge;

            return objectLarge.CutToDate(sinceRestrict.Value);
        }

        protected override bool IsObjectRelatedOnly(VehicleLarge objectLarge)
        {
            return objectLarge.IsShadow();
        }

        protected override DateTime? GetObjectRestrictionDate(Vehicle objectId)
        {
            return objectId.PurchaseDate;
        }

        protected override void SetObjectRestrictionDate(VehicleLarge objectLarge, DateTime? restrictionDate)
        {
            objectLarge.Vehicle.PurchaseDate = restrictionDate;
        }

        protected override List<DateTime> GetNewLoadedDays(Vehicle objectId)
        {
            var vehicle = GetDetails(objectId);
            if (vehicle == null || vehicle.DriverActivities == null)
                return new List<DateTime>();

            // Yields each distinct calendar date of activity starts, in first-seen order. Starts
            // at 08:00 and 17:00 on one day and 09:00 the next give two dates.
            return vehicle.DriverActivities.GroupBy(i => i.StartTime.Date).Select(i=>i.First().StartTime.Date).ToList();
        }

        protected override List<DateTime> GetAlreadyInStorageDays(Vehicle objectId)
        {
            using (var uow = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var activityStorage = new VehicleActivityStorage(uow);
                return activityStorage.GetActivityDays(objectId);                
            }
        }

        protected override Vehicle AssignAndMerge(VehicleLarge objectLarge, Vehicle originalObjectId, Vehicle existingObjectId)
        {
            // Without an original id, the vehicle already held by objectLarge is used.
            if (originalObjectId == null)
                originalObjectId = objectLarge.Vehicle;

            if (existingObjectId == null)
            {
                objectLarge.Vehicle = originalObjectId;
                return originalObjectId;
            }

            // The merged vehicle replaces objectLarge's vehicle, but the original id is still the
            // value returned.
            Vehicle merged = existingObjectId.MergeVehicleInVehicleLarge(originalObjectId);
            objectLarge.Vehicle = merged;
            return originalObjectId;
        }
    }
}
