/*
 * Reads and writes vehicles and their identifications through one unit of work, converting between
 * entities and business objects in both directions. Reads query the repositories and turn each
 * entity found into a business object, or return null when nothing matches. The
 * registration-number checks group identifications by vehicle and look only at each vehicle's
 * newest identification. Writes convert the business object to an entity, hand it to the
 * repositories and queue after-commit actions, so generated keys reach the caller's Vehicle and
 * its identifications only once the unit of work commits. Deletion clears references in the listed
 * tables before it removes the identifications and then the vehicle.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Storage.Interfaces;
using ObvoRa.DataModel.Storage.UnityExtensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Storage
{
    public class VehicleStorage : IVehicleStorage
    {
        #region Fields

        /// <summary>
        /// Every method uses this one unit of work, and the write methods rely on its commit to run
        /// the actions they queue.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        #endregion

        #region Constructors

        public VehicleStorage(IUnitOfWork unitOfWork)
        {
            // A null unit of work is rejected at construction, so no method needs to check it
            // again.
            if (unitOfWork == null) { throw new Exception("UnitOfWork nie może być nullem"); }

            _unitOfWork = unitOfWork;
        }

        #endregion

        #region Read

        /// <summary>
        /// With loadActiveOnly left at true, only IsActive vehicles are returned; false returns
        /// every vehicle.
        /// </summary>
        public ICollection<Vehicle> LoadAll(bool loadActiveOnly = true)
        {
            // Identifications are included so the conversion below receives each vehicle together
            // with its identifications.
            var query = _unitOfWork.Vehicles.IncludeRelation(i => i.VehicleIdentifications).GetAll();
            return (loadActiveOnly ? query.Where(i => i.IsActive).ToList() : query.ToList())
                .Select(driver => driver.ConvertToBusinessObject()).ToList();
        }

        public Vehicle Load(int vehicleId)
        {
            // Null is returned when no entity has this id, rather than an exception being thrown.
            var vehicleEntity = _unitOfWork.GetVehicleEntityById(vehicleId);
            if(vehicleEntity == null)
            {
                return null;
            }
            return vehicleEntity.ConvertToBusinessObject();
        }

        /// <summary>
        /// Returns true when a vehicle other than vehicleId holds the alias; that vehicle's newest
        /// identification is judged by EquipmentCurrentDateTime. If that identification has an
        /// alias, the raw input must equal it exactly. If not, its registration number is compared
        /// with the normalized input. The group keyed by vehicleId is skipped, so checking vehicle
        /// 5 never reports a clash with vehicle 5 itself.
        /// </summary>
        public bool ExistsVehicleWithRegistrationNumberAlias(string registrationNumberAlias, int vehicleId)
        {
            var normalizedRegistrationNumber = VehicleRegistrationNumberNormalizator.Normalize(registrationNumberAlias);
            var vehicleIdentificationsGroupedByVehicleId = _unitOfWork.VehicleIdentifications.GetAll().GroupBy(x => x.VehicleEntityId);
            return vehicleIdentificationsGroupedByVehicleId
                    .Select(group=>new 
                        {
                            vehicleId = group.Key,
                            registrationNumberAlias = group.OrderByDescending(y => y.EquipmentCurrentDateTime).Select(z => z.AliasOfRegistrationNumber).FirstOrDefault(),
                            registrationNumber = group.OrderByDescending(y => y.EquipmentCurrentDateTime).Select(z => z.RegistrationNumber).FirstOrDefault()
                        })
                    .Any(x=>
                        x.vehicleId != vehicleId
                        &&
                        (
                            x.registrationNumberAlias != null && x.registrationNumberAlias == registrationNumberAlias
                            ||
                            x.registrationNumberAlias == null && x.registrationNumber == normalizedRegistrationNumber 
                        )
                    );
                    
        }
        /// <summary>
        /// Works like the alias check, but aliases are ignored: only the newest identification's
        /// registration number of each other vehicle is compared with the normalized input.
        /// </summary>
        public bool ExistsVehicleWithRegistrationNumberValue(string registrationNumberValue, int vehicleId)
        {
            var normalizedRegistrationNumber = VehicleRegistrationNumberNormalizator.Normalize(registrationNumberValue);
            var vehicleIdentificationsGroupedByVehicleId = _unitOfWork.VehicleIdentifications.GetAll().GroupBy(x => x.VehicleEntityId);
            return vehicleIdentificationsGroupedByVehicleId
                    .Select(group => new
                    {
                        vehicleId = group.Key,
                        registrationNumber = group.OrderByDescending(y => y.EquipmentCurrentDateTime).Select(z => z.RegistrationNumber).FirstOrDefault()
                    })
                    .Any(x =>
                        x.vehicleId != vehicleId
                        && normalizedRegistrationNumber == x.registrationNumber
                    );
        }

        /// <summary>
        /// Returns DriverCardEntityId for each merged activity recorded on one of the vehicle's
        /// identifications, with one entry per activity, so a driver can appear more than once.
        /// </summary>
        public List<int> GetAllRaltedDrivers(Vehicle vehicle, DateTime? timeLimit)
        {
            var vehicleIdentificationIds = vehicle.VehicleIdentifications.Select(x => x.VehicleIdentificationId).ToList();

            var mergedActivities = _unitOfWork.MergedDriverActivities.GetAll();
            // With a time limit set, only activities whose EndTime is at or before it count; with
            // null, all activities count.
            if (timeLimit.HasValue)
            {
                mergedActivities = mergedActivities.Where(x => x.EndTime <= timeLimit);
            }

            // A null identification id becomes -1 so that Contains gets an int, and such an
            // activity matches only if the list itself holds -1.
            return mergedActivities.Where(x => vehicleIdentificationIds.Contains(x.VehicleIdentificationEntityId ?? -1)).Select(x => x.DriverCardEntityId).ToList();
        }
        
        public Vehicle Load(VehicleRegistrationNumber registrationNumber)
        {
            // A null registration number returns null without querying.
            if (registrationNumber == null) { return null; }

            var vehicleEntity = _unitOfWork.GetVehicleEntityByRegistrationNumber(registrationNumber);
            if (vehicleEntity == null) { return null; }

            return vehicleEntity.ConvertToBusinessObject();
        }

        public Vehicle GetVehicleByVehicleIdentificationId(int vehicleIdentificationId)
        {
            var rep = _unitOfWork.Vehicles.IncludeRelation(r => r.VehicleIdentifications).GetAll();
            
            // Returns the first vehicle that owns an identification with this id, or null when
            // none does.
            var vehicleEntity = rep.FirstOrDefault(i => i.VehicleIdentifications.Any(x => x.VehicleIdentificationEntityId == vehicleIdentificationId));

            if (vehicleEntity == null)
                return null;

            return vehicleEntity.ConvertToBusinessObject();
        }

        public Vehicle GetVehicleByRegistryNumber(string registryNumber)
        {
            var rep = _unitOfWork.Vehicles.IncludeRelation(r => r.VehicleIdentifications).GetAll();

            // Compares RegistryNumber with an exact string match, with no normalization.
            var vehicleEntity = rep.FirstOrDefault(i => i.RegistryNumber == registryNumber);

            if (vehicleEntity == null)
                return null;

            return vehicleEntity.ConvertToBusinessObject();
        }

        public bool IsVehicleActive(int vehicleIdentificationId)
        {
            // Returns false both for an inactive vehicle and when no vehicle owns the
            // identification.
            return (_unitOfWork.Vehicles.GetAll()
                .FirstOrDefault(i => i.VehicleIdentifications.Any(x => x.VehicleIdentificationEntityId == vehicleIdentificationId)))?.IsActive ?? false;
        }

        public List<int> GetAllInactiveVehiclesIdentificationIds()
        {
            // Collects the ids of identifications whose vehicle has IsActive false.
            return _unitOfWork.VehicleIdentifications.GetAll().Where(x => x.Vehicle.IsActive == false).Select(x => x.VehicleIdentificationEntityId).ToList();
        }

        #endregion
        #region Write

        /// <summary>
        /// The new entity has no key until commit, so the vehicle id and identification ids are
        /// copied back in after-commit actions, and vehicle.VehicleId is not set by this method
        /// before then.
        /// </summary>
        public void Add(Vehicle vehicle)
        {
            var vehicleEntity = vehicle.ConvertToEntity();

            _unitOfWork.Vehicles.Add(vehicleEntity);
            _unitOfWork.AddAfterCommitAction(() => vehicle.VehicleId = vehicleEntity.VehicleEntityId);
            AfterCommitActionActualizeVehicleIdentificationIdsBasedOnEntityId(vehicle.VehicleIdentifications, vehicleEntity.VehicleIdentifications);
            _unitOfWork.StoreInMemoryChanges();
        }

        public void AddOrUpdate(Vehicle vehicle)
        {
            // A VehicleId of 0 marks a vehicle that was never stored, so the full Add path handles
            // it.
            if (vehicle.VehicleId == 0)
            {
                Add(vehicle);
                return;
            }

            var vehicleEntity = vehicle.ConvertToEntity();
            // A vehicle added earlier in this unit of work (the drivers' save adds the vehicles their cards name) is
            // still tracked: that entity takes the values, as EF refuses to attach a second copy of it.
            var trackedVehicleEntity = _unitOfWork.Vehicles.GetLocal(x => x.VehicleEntityId == vehicleEntity.VehicleEntityId);
            if (trackedVehicleEntity != null)
                _unitOfWork.Vehicles.UpdateOriginalEntity(trackedVehicleEntity, vehicleEntity);
            else
                _unitOfWork.Vehicles.Update(vehicleEntity);
            // Identifications are written on their own path: one with id 0 is added and any other
            // is updated.
            AddOrUpdateDriverIdentifications(vehicleEntity.VehicleIdentifications);
            AfterCommitActionActualizeVehicleIdentificationIdsBasedOnEntityId(vehicle.VehicleIdentifications, vehicleEntity.VehicleIdentifications);
            _unitOfWork.StoreInMemoryChanges();
        }

        public bool AddIfNotExist(Vehicle vehicle)
        {
            // Returns false and writes nothing when a vehicle entity with this registration number
            // already exists; otherwise it queues the add and returns true.
            if (_unitOfWork.VehicleEntityWithRegistrationNumberExists(vehicle.RegistrationNumber))
                return false;

            Add(vehicle);
            return true;
        }

        public void ActivateOrDeactivateVehicles(List<Vehicle> vehicles)
        {
            // A vehicle with a null VehicleId makes Value throw InvalidOperationException before
            // any entity is read.
            var vehiclesIds = vehicles.Select(x => x.VehicleId.Value).ToList();

            var vehicleEntities = _unitOfWork.Vehicles.GetAll()
                .Where(x => vehiclesIds.Contains(x.VehicleEntityId))
                .ToList();

            // This flips IsActive rather than setting it. Entities are picked with Contains, so a
            // vehicle listed twice is still flipped only once.
            vehicleEntities.ForEach(x => x.IsActive = !x.IsActive);

            _unitOfWork.Vehicles.Update(vehicleEntities);
        }

        public void ActivateVehicles(List<int> vehicleIdentificationIds)
        {
            // Activates every vehicle that owns at least one of the listed identifications;
            // vehicles that are already active stay active.
            var vehicleEntities = _unitOfWork.Vehicles.GetAll().Where(x => x.VehicleIdentifications.Any(y => vehicleIdentificationIds.Contains(y.VehicleIdentificationEntityId))).ToList();

            vehicleEntities.ForEach(x => x.IsActive = true);

            _unitOfWork.Vehicles.Update(vehicleEntities);
        }

        public void DeactivateExistingVehicle(Vehicle vehicle)
        {
            var vehicleId = vehicle.VehicleId.Value;
            // The column name comes from the business object's IsActive and is applied to the
            // entity, so the two properties must share that name.
            _unitOfWork.Vehicles.UpdateByExpression(x => x.VehicleEntityId == vehicleId, ExpressionExtender.GetPropertyName(() => vehicle.IsActive), false);
        }

        /// <summary>
        /// Used by AddOrUpdate to decide, for each identification entity, whether it is a new row
        /// or an existing one.
        /// </summary>
        private void AddOrUpdateDriverIdentifications(List<VehicleIdentificationEntity> vehicleIdentificationEntities)
        {
            foreach (var identification in vehicleIdentificationEntities)
            {
                if (identification.VehicleIdentificationEntityId == 0)
                {
                    _unitOfWork.VehicleIdentifications.Add(identification);
                }
                else
                {
                    // Same for an identification added with its vehicle earlier in this unit of work.
                    var trackedIdentification = _unitOfWork.VehicleIdentifications.GetLocal(x => x.VehicleIdentificationEntityId == identification.VehicleIdentificationEntityId);
                    if (trackedIdentification != null)
                        _unitOfWork.VehicleIdentifications.UpdateOriginalEntity(trackedIdentification, identification);
                    else
                        _unitOfWork.VehicleIdentifications.Update(identification);
                }
            }
        }

        private void AfterCommitActionActualizeVehicleIdentificationIdsBasedOnEntityId(IEnumerable<VehicleIdentification> vehicleIdentifications, List<VehicleIdentificationEntity> vehicleIdentificationEntities)
        {
            _unitOfWork.AddAfterCommitAction(() =>
            {
                // A null list means there is nothing to copy, and the action returns at commit
                // without error.
                if (vehicleIdentifications == null) { return; }
                foreach (var vehicleIdentification in vehicleIdentifications)
                {
                    // Business identifications are matched to entities by registration number
                    // value. Two identifications with the same number therefore both take the
                    // first entity's id, and a number with no matching entity makes First throw.
                    vehicleIdentification.VehicleIdentificationId = vehicleIdentificationEntities.First(i => i.RegistrationNumber == vehicleIdentification.RegistrationNumber.Value).VehicleIdentificationEntityId;
                }
            });
        }

        public void DeleteVehicle(Vehicle vehicle)
        {
            var vehicleId = vehicle.VehicleId;
            // These ids come from the business object, so only the identifications it carries have
            // their references cleared below.
            var vehicleIdentificationIs = vehicle.VehicleIdentifications.Select(x => x.VehicleIdentificationId).ToList();
            // All steps run as bulk expressions without tracking. The order clears links first,
            // then identifications, then the vehicle, so rows in the listed tables stop pointing
            // at them before they go.
            using (_unitOfWork.SetNoTracking())
            {
                // Card-file links are deleted outright, while the other tables below keep their
                // rows and have only the reference set to null.
                _unitOfWork.CardFileToVehicleIdentifications.DeleteByExpression(x => vehicleIdentificationIs.Contains(x.VehicleIdentificationEntityId));
                _unitOfWork.TripItems.UpdateByExpression(x => x.VehicleId == (int?)vehicleId, "VehicleId", null);
                _unitOfWork.ScannedTachographCharts.UpdateByExpression(x => x.VehicleEntityId == (int?)vehicleId, "VehicleEntityId", null);
                _unitOfWork.UserModifiedDriverActivities.UpdateByExpression(x => vehicleIdentificationIs.Contains(x.VehicleIdentificationEntityId ?? -1), "VehicleIdentificationEntityId", null);
                _unitOfWork.TachographChartActivities.UpdateByExpression(x => vehicleIdentificationIs.Contains(x.VehicleIdentificationEntityId ?? -1), "VehicleIdentificationEntityId", null);
                _unitOfWork.DriverActivities.UpdateByExpression(x => vehicleIdentificationIs.Contains(x.VehicleIdentificationEntityId ?? -1), "VehicleIdentificationEntityId", null);
                _unitOfWork.MergedDriverActivities.UpdateByExpression(x => vehicleIdentificationIs.Contains(x.VehicleIdentificationEntityId ?? -1), "VehicleIdentificationEntityId", null);
                // Identifications are removed by vehicle id before the vehicle row itself.
                _unitOfWork.VehicleIdentifications.DeleteByExpression(x => x.VehicleEntityId == vehicleId);
                _unitOfWork.Vehicles.DeleteByExpression(x => x.VehicleEntityId == vehicleId);
            }
        }
        #endregion
    }
}
