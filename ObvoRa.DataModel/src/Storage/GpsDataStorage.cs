/*
 * Stores, loads, merges and removes GPS border-crossing records (GpsData) through an IUnitOfWork
 * repository, converting between business objects and entities with ConvertToEntity and
 * ConvertToBusinessObject. Writes go through the private Add and Update helpers, which call
 * StoreInMemoryChanges after each change, while most loads run inside a SetNoTracking scope.
 * AddOrUpdatePrevious folds an imported batch of crossings into each vehicle's stored history.
 * Vehicle and driver queries share the same three-way time-overlap test. The removal methods turn
 * a list of days into periods and then detach, unassign or delete the matching rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Gps;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.Events;
using ObvoRa.DataModel.Predicate;
using ObvoRa.DataModel.Storage.Interfaces;

namespace ObvoRa.DataModel.Storage
{
    /// <summary>
    /// Each record belongs to a vehicle and has up to two driver slots (Driver and Driver2), an
    /// ArriveDate/LeaveDate span, a country, an InProgress flag, a Verified flag and a
    /// BorderCrossingCounter.
    /// </summary>
    public class GpsDataStorage : IGpsDataStorage
    {
        /// <summary>
        /// Shared by every method; all reads and writes go through its GpsDataRepository.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Created here rather than injected, and used only by the two border-crossing removal
        /// methods to turn day lists into periods.
        /// </summary>
        private readonly DaysToPeriodConverter _daysToPeriodConverter;

        public GpsDataStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
            _daysToPeriodConverter = new DaysToPeriodConverter();
        }

        public void AddOrUpdate(GpsData data)
        {
            // An Id of 0 marks a record not yet stored, so it is inserted; any other Id is sent as
            // an update of the existing row.
            if (data.Id == 0)
            {
                Add(data);
            }
            else
            {
                Update(data);
            }
        }

        public void AddOrUpdate(List<GpsData> data)
        {
            // Splits the batch so new records are inserted in one repository call while stored
            // ones are updated one by one.
            var toAdd = data.Where(x => x.Id == 0).ToList();
            var toUpdate = data.Where(x => x.Id > 0).ToList();

            Add(toAdd);
            foreach (var item in toUpdate)
            {
                Update(item);
            }
        }

        /// <summary>
        /// Merges an imported batch into the stored history, one vehicle at a time, and returns the
        /// log messages it produced. The out parameter counts the records inserted. Updates to the
        /// vehicle's latest stored record are not counted.
        /// </summary>
        public List<string> AddOrUpdatePrevious(List<GpsData> input, out int results)
        {
            results = 0;
            List<string> outputMessages = new List<string>();
            // Groups by vehicle id and sorts each group by ArriveDate, then LeaveDate, so the
            // merge below walks each vehicle's path in time order. Every input item must have a
            // Vehicle with a non-null VehicleId.
            var vehiclesData = input
                .GroupBy(l => l.Vehicle.VehicleId.Value)
                .Select(g => new
                {
                    Vehicle = g.Key,
                    Rows = g.OrderBy(v => v.ArriveDate).ThenBy(v => v.LeaveDate).ToList()
                });

            // Maps each vehicle id to its merged path. The keys come from GroupBy and are unique,
            // so Add never meets a duplicate key.
            Dictionary<int, List<GpsData>> veihclePaths = new Dictionary<int, List<GpsData>>();

            foreach (var item in vehiclesData)
            {
                int vehicleId = item.Vehicle;
                var rows = item.Rows;
                List<GpsData> inputHistoryData = new List<GpsData>();

                if (item.Rows.Count > 1)
                {
                    // Collapses consecutive rows in the same country into one stay. For example,
                    // PL 1–2, PL 2–3, DE 3–4 becomes PL 1–3 followed by DE 3–4.
                    for (int i = 0; i < item.Rows.Count; i++)
                    {
                        var gpsData = item.Rows[i];
                        GpsData gpsDataPrevious = inputHistoryData.Count > 0 ? inputHistoryData.Last() : null;

                        if (gpsDataPrevious != null)
                        {
                            // Compares the new row with the last kept row, not with the previous
                            // input row, so a run of any length folds into its first row.
                            if (gpsDataPrevious.Country == gpsData.Country)
                            {
                                string oldDate = gpsDataPrevious.LeaveDate.HasValue ? gpsDataPrevious.LeaveDate.Value.ToString("dd-MM-yyyy HH:mm") : "-";
                                string newDate = gpsData.LeaveDate.HasValue ? gpsData.LeaveDate.Value.ToString("dd-MM-yyyy HH:mm") : "-";

                                outputMessages.Add("Łączenie rekordów przekroczenia granic dla pojazdu " + gpsDataPrevious.Vehicle.RegistrationNumber.AliasOfRegistrationNumber
                                    + ", kraj: " + gpsData.Country + ", data " + oldDate + " -> " + newDate + ".");
                                // Extends the kept row in place, which changes the caller's input
                                // object, and the merged row itself is dropped from the path.
                                gpsDataPrevious.LeaveDate = gpsData.LeaveDate;
                            }
                            else
                            {
                                inputHistoryData.Add(gpsData);
                            }
                        }
                        else
                        {
                            inputHistoryData.Add(gpsData);
                        }
                    }
                }
                else if (rows.Count == 1)
                {
                    inputHistoryData.Add(rows.First());
                }

                veihclePaths.Add(vehicleId, inputHistoryData);
            }

            // Second pass: each merged path is attached to what is already stored for that
            // vehicle.
            foreach (var vehicle in veihclePaths.Keys)
            {
                GpsData lastVehicleData;
                List<GpsData> vehiclePath = veihclePaths[vehicle];

                if (vehiclePath.Count == 0)
                {
                    continue;
                }

                // Fetches the single most recent stored record for the vehicle, latest ArriveDate
                // first and then latest LeaveDate, with vehicle and driver loaded so it can be
                // converted and updated.
                lastVehicleData = _unitOfWork.GpsDataRepository.IncludeRelation<VehicleEntity>(r => r.Vehicle)
                                                               .IncludeRelation<DriverEntity>(r => r.Driver)
                                                               .GetAll()
                                                               .Where(g => g.Vehicle.VehicleEntityId == vehicle)
                                                               .OrderByDescending(g => g.ArriveDate)
                                                               .ThenByDescending(g => g.LeaveDate)
                                                               .Take(1)
                                                               .ToList()
                                                               .Select(v => v.ConvertToBusinessObject())
                                                               .FirstOrDefault();

                if (lastVehicleData != null)
                {
                    // Keeps only rows that end after the stored record ended, or that start after
                    // it started when it has no LeaveDate. A row whose own compared date is null
                    // compares false and is dropped. When the stored record has neither date, the
                    // path is kept whole.
                    if (lastVehicleData.LeaveDate.HasValue)
                    {
                        vehiclePath = vehiclePath.Where(r => r.LeaveDate > lastVehicleData.LeaveDate.Value)
                                                 .ToList();
                    }
                    else if (lastVehicleData.ArriveDate.HasValue)
                    {
                        vehiclePath = vehiclePath.Where(r => r.ArriveDate > lastVehicleData.ArriveDate.Value)
                                                 .ToList();
                    }

                    // Everything in the batch is already covered by the stored history, so nothing
                    // is written for this vehicle.
                    if (vehiclePath.Count == 0)
                    {
                        continue;
                    }

                    GpsData gpsData = vehiclePath[0];
                    string lastVehicleDataDate = lastVehicleData.LeaveDate.HasValue ? lastVehicleData.LeaveDate.Value.ToString("dd-MM-yyyy HH:mm") : "-";
                    string gpsDataDate = gpsData.LeaveDate.HasValue ? gpsData.LeaveDate.Value.ToString("dd-MM-yyyy HH:mm") : "-";


                    // Same country: the stored stay continues, so its LeaveDate moves forward to
                    // the first new row's and that row is not inserted. The stored record stays
                    // InProgress only if no further rows follow.
                    if (gpsData.Country == lastVehicleData.Country)
                    {
                        outputMessages.Add("Aktualizacja daty przekroczenia granic dla pojazdu " + gpsData.Vehicle.RegistrationNumber.AliasOfRegistrationNumber
                            + ", kraj: " + gpsData.Country + ", data " + lastVehicleDataDate + " -> " + gpsDataDate + ".");
                        lastVehicleData.LeaveDate = gpsData.LeaveDate;
                        lastVehicleData.InProgress = vehiclePath.Count == 1;
                        Update(lastVehicleData);
                    }
                    else
                    {
                        outputMessages.Add("Aktualizacja daty przekroczenia granic dla pojazdu " + gpsData.Vehicle.RegistrationNumber.AliasOfRegistrationNumber
                            + ", kraj: " + gpsData.Country + ", data " + lastVehicleDataDate + " -> " + gpsDataDate + ".");
                        // Country changed: the stored stay is closed at the moment the new one
                        // began, and the first new row is inserted. That row is InProgress only if
                        // it is the last one in the path.
                        lastVehicleData.LeaveDate = gpsData.ArriveDate;
                        lastVehicleData.InProgress = false;
                        Update(lastVehicleData);

                        gpsData.InProgress = vehiclePath.Count == 1;

                        Add(gpsData);
                        results++;
                    }

                    // Inserts the remaining rows, and only the final row of the path is flagged
                    // InProgress. For a path of three, rows 1 and 2 are added, with row 2 in
                    // progress.
                    if (vehiclePath.Count > 1)
                    {
                        for (int i = 1; i < vehiclePath.Count; i++)
                        {
                            vehiclePath[i].InProgress = i == vehiclePath.Count - 1;
                            Add(vehiclePath[i]);
                            results++;
                        }
                    }
                }
                else
                {
                    // No stored history for this vehicle: the whole merged path is inserted, with
                    // only its last row InProgress.
                    for (int i = 0; i < vehiclePath.Count; i++)
                    {
                        vehiclePath[i].InProgress = i == vehiclePath.Count - 1;
                        Add(vehiclePath[i]);
                        results++;
                    }
                }
            }

            return outputMessages;
        }

        public void Delete(GpsData data)
        {
            // Deletes by converted entity, so the repository identifies the row from the converted
            // data rather than by re-reading it.
            var entity = data.ConvertToEntity();
            _unitOfWork.GpsDataRepository.Delete(entity);
        }

        /// <summary>
        /// Converts to an entity, marks it updated and calls StoreInMemoryChanges. Every per-record
        /// update in this class goes through here except those in AddOrUpdateVehicleBorders.
        /// </summary>
        private void Update(GpsData data)
        {
            var entity = data.ConvertToEntity();
            _unitOfWork.GpsDataRepository.Update(entity);
            _unitOfWork.StoreInMemoryChanges();
        }

        private void Add(GpsData data)
        {
            var entity = data.ConvertToEntity();
            _unitOfWork.GpsDataRepository.Add(entity);
            // The entity's GpsDataEntityId is copied back onto the business object only after the
            // unit of work commits, so data.Id keeps its old value until then.
            _unitOfWork.AddAfterCommitAction(() =>
            {
                data.Id = entity.GpsDataEntityId;
            });
            _unitOfWork.StoreInMemoryChanges();
        }

        /// <summary>
        /// Batch insert with a single StoreInMemoryChanges call. Unlike the single-item Add, it
        /// registers no after-commit action, so no Id is copied back to the inputs.
        /// </summary>
        private void Add(List<GpsData> data)
        {
            var entities = data.ConvertAll(x => x.ConvertToEntity());
            _unitOfWork.GpsDataRepository.Add(entities);
            _unitOfWork.StoreInMemoryChanges();
        }

        /// <summary>
        /// Deletes records where the driver holds either slot. With a limit, only records whose
        /// ArriveDate is set and earlier than the limit go, and records without an ArriveDate are
        /// kept. Without a limit, every record of the driver goes, whatever the vehicle or the
        /// other driver.
        /// </summary>
        public void DeleteOldGpsData(Driver driver, DateTime? timeLimit)
        {
            if (timeLimit.HasValue)
            {
                _unitOfWork.GpsDataRepository.DeleteByExpression(x => (x.DriverEntityId == driver.DriverId
                                                                    || x.Driver2EntityId == driver.DriverId)
                                                                    && x.ArriveDate.HasValue
                                                                    && x.ArriveDate < timeLimit);
            }
            else
            {
                _unitOfWork.GpsDataRepository.DeleteByExpression(x => x.DriverEntityId == driver.DriverId ||
                                                                      x.Driver2EntityId == driver.DriverId);
            }
        }

        /// <summary>
        /// Same rule as the driver overload, keyed on VehicleEntityId: with a limit, only records
        /// that arrived before it are deleted; a null limit deletes all of the vehicle's records.
        /// </summary>
        public void DeleteOldGpsData(Vehicle vehicle, DateTime? timeLimit)
        {
            if(timeLimit.HasValue)
            {
                _unitOfWork.GpsDataRepository.DeleteByExpression(x => x.VehicleEntityId == vehicle.VehicleId 
                                                                    && x.ArriveDate.HasValue 
                                                                    && x.ArriveDate < timeLimit);
            }
            else
            {
                _unitOfWork.GpsDataRepository.DeleteByExpression(x => x.VehicleEntityId == vehicle.VehicleId);
            }
        }

        public void AddOrUpdateVehicleBorders(List<GpsData> gpsData, IEqualityComparer<GpsData> comparer)
        {
            // A null or empty list is a no-op.
            if (gpsData == null || !gpsData.Any()) return;

            // The vehicle, the driver and the time window come from the first and last items in
            // the order given, not from the sorted copy below. The window ends at the last item's
            // ArriveDate when that item is still in progress, otherwise at its LeaveDate.
            var firstItem = gpsData.First();
            var lastItem = gpsData.Last();
            var input = gpsData.OrderBy(x => x.ArriveDate).ToList();
            // Only the first item's vehicle and driver are used, so the batch is treated as
            // belonging to one vehicle and driver. A null driver widens the lookup to the whole
            // vehicle through LoadByVehicleAndDriver.
            var storedData = LoadByVehicleAndDriver(firstItem.Vehicle.VehicleId.Value, firstItem.Driver?.DriverId?.Value, firstItem.ArriveDate, lastItem.InProgress ? lastItem.ArriveDate : lastItem.LeaveDate);

            // The comparer decides which inputs already exist: Except yields inputs with no stored
            // match, and Intersect yields inputs that have one. Both return distinct elements, so
            // inputs the comparer treats as equal collapse to one.
            var toAdd = input.Except(storedData, comparer).OrderBy(i => i.ArriveDate).ToList();
            var toUpdate = input.Intersect(storedData, comparer).OrderBy(i => i.ArriveDate).ToList();

            if (toAdd.Any())
            {
                // Inserts and updates here go straight to the repository without
                // StoreInMemoryChanges, and the updates use the incoming objects, not the stored
                // ones.
                _unitOfWork.GpsDataRepository.Add(toAdd.ConvertAll(x => x.ConvertToEntity()));
            }

            if (toUpdate.Any())
            {
                foreach (var row in toUpdate)
                {
                    var entity = row.ConvertToEntity();
                    _unitOfWork.GpsDataRepository.Update(entity);
                }
            }
        }

        /// <summary>
        /// Returns the driver's records in either slot that overlap [from, to], ordered by
        /// ArriveDate and read without change tracking.
        /// </summary>
        public ICollection<GpsData> Load(int driverId, DateTime @from, DateTime to)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var data = _unitOfWork.GpsDataRepository
                    .IncludeRelation<DriverEntity>(r => r.Driver)
                    .IncludeRelation<DriverEntity>(r => r.Driver2)
                    .GetAll()
                    .Where(
                        g =>
                            (g.Driver != null && g.Driver.DriverEntityId == driverId ||
                             g.Driver2 != null && g.Driver2.DriverEntityId == driverId) && (@from <= g.ArriveDate && to >= g.ArriveDate ||
                                                                                            @from <= g.LeaveDate && to >= g.LeaveDate ||
                                                                                            @from >= g.ArriveDate && to <= g.LeaveDate))
                    .OrderBy(g => g.ArriveDate)
                    .ToList()
                    .Select(
                        g => g.ConvertToBusinessObject())
                    .ToList();
                return data;
            }
        }

        /// <summary>
        /// Same overlap test as Load but keyed on the vehicle, with both drivers and the vehicle's
        /// identifications included in each result.
        /// </summary>
        public ICollection<GpsData> LoadByVehicle(int vehicleId, DateTime? from, DateTime? to)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var data = _unitOfWork.GpsDataRepository
                    .IncludeRelation<DriverEntity>(r => r.Driver)
                    .IncludeRelation<DriverEntity>(r => r.Driver2)
                    .IncludeRelation<VehicleEntity>(r => r.Vehicle)
                    .IncludeRelation<List<VehicleIdentificationEntity>>(x => x.Vehicle.VehicleIdentifications)
                    .GetAll()
                    .Where(
                        g =>
                            g.Vehicle.VehicleEntityId == vehicleId &&
                            (from <= g.ArriveDate && to >= g.ArriveDate || from <= g.LeaveDate && to >= g.LeaveDate || from >= g.ArriveDate && to <= g.LeaveDate))
                    .OrderBy(g => g.ArriveDate)
                    .ToList()
                    .Select(g => g.ConvertToBusinessObject())
                    .ToList();

                return data;
            }
        }

        /// <summary>
        /// Returns vehicle records in the window that still have a free driver slot and do not
        /// already list driverId in either slot. These are the records a driver could still be
        /// attached to.
        /// </summary>
        public ICollection<GpsData> LoadByVehicleNotAssignedToDriver(int vehicleId, int driverId, DateTime from, DateTime to)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var data = _unitOfWork.GpsDataRepository
                    .IncludeRelation<DriverEntity>(r => r.Driver)
                    .IncludeRelation<DriverEntity>(r => r.Driver2)
                    .IncludeRelation<VehicleEntity>(r => r.Vehicle)
                    .IncludeRelation<List<VehicleIdentificationEntity>>(x => x.Vehicle.VehicleIdentifications)
                    .GetAll()
                    .Where(
                        g =>
                            g.Vehicle.VehicleEntityId == vehicleId &&
                            (g.DriverEntityId == null || g.Driver2EntityId == null) && g.DriverEntityId != driverId && g.Driver2EntityId != driverId &&
                            (from <= g.ArriveDate && to >= g.ArriveDate || from <= g.LeaveDate && to >= g.LeaveDate || from >= g.ArriveDate && to <= g.LeaveDate))
                    .OrderBy(g => g.ArriveDate)
                    .ToList()
                    .Select(
                        g => g.ConvertToBusinessObject())
                    .ToList();

                return data;
            }
        }

        public ICollection<GpsData> LoadByVehicleAndDriver(int vehicleId, int? driverId, DateTime? from, DateTime? to)
        {
            // Without a driver, the lookup falls back to all of the vehicle's records in the
            // window, whoever drove.
            if (!driverId.HasValue)
            {
                return LoadByVehicle(vehicleId, from, to);
            }

            using (_unitOfWork.SetNoTracking())
            {
                // Requires both the vehicle and the driver in either slot, plus the same three-way
                // overlap with [from, to].
                var data = _unitOfWork.GpsDataRepository
                    .IncludeRelation<DriverEntity>(r => r.Driver)
                    .IncludeRelation<DriverEntity>(r => r.Driver2)
                    .IncludeRelation<VehicleEntity>(r => r.Vehicle)
                    .GetAll()
                    .Where(
                        g =>
                            g.Vehicle.VehicleEntityId == vehicleId &&
                            (g.Driver != null && g.Driver.DriverEntityId == driverId || g.Driver2 != null && g.Driver2.DriverEntityId == driverId)
                            &&
                            (from <= g.ArriveDate && to >= g.ArriveDate || from <= g.LeaveDate && to >= g.LeaveDate || from >= g.ArriveDate && to <= g.LeaveDate))
                    .OrderBy(g => g.ArriveDate)
                    .ToList()
                    .Select(
                        g => g.ConvertToBusinessObject()).ToList();
                return data;
            }
        }

        /// <summary>
        /// Returns every record of the vehicle carrying the given crossing counter. When there are
        /// none, an empty list is returned rather than null.
        /// </summary>
        public List<GpsData> LoadByCrossingNumber(int vehicleId, int crossingCounter)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var data = _unitOfWork.GpsDataRepository.IncludeRelation<VehicleEntity>(r => r.Vehicle).GetAll()
                                                        .Where(g => g.Vehicle.VehicleEntityId == vehicleId && g.BorderCrossingCounter == crossingCounter)
                                                        .ToList();
                return !data.Any() ? new List<GpsData>() : data.ConvertAll(x => x.ConvertToBusinessObject());
            }
        }

        public bool EntryExists(Vehicle vehicle, Driver driver, DateTime arriveDate, int crossingCounter)
        {
            using (_unitOfWork.SetNoTracking())
            {
                // Matches on the crossing counter and the exact ArriveDate, then narrows by
                // whichever of the vehicle and driver is given. With neither given, any record
                // with that counter and date counts.
                var data = _unitOfWork.GpsDataRepository.GetAll().Where(x => x.BorderCrossingCounter == crossingCounter
                                                                          && x.ArriveDate == arriveDate);
                // With both given, the match is an OR: a record counts if it has the vehicle or
                // has the driver in either slot, not only when both match.
                if (vehicle != null && driver?.DriverId != null)
                {
                    data = data.Where(x => x.VehicleEntityId == vehicle.VehicleId || x.DriverEntityId == driver.DriverId.Value || x.Driver2EntityId == driver.DriverId.Value);
                }
                else if (driver?.DriverId != null)
                {
                    data = data.Where(x => x.DriverEntityId == driver.DriverId.Value || x.Driver2EntityId == driver.DriverId.Value);
                }
                else if(vehicle != null)
                {
                    data = data.Where(x => x.VehicleEntityId == vehicle.VehicleId);
                }

                return data.Any();
            }
        }

        /// <summary>
        /// Attaches the driver to each of the vehicle's records overlapping [from, to]. Records
        /// that already list the driver are skipped. Otherwise the driver fills the first empty
        /// slot, Driver before Driver2. The driver must have a DriverId.
        /// </summary>
        public void AssignToDriver(int vehicleId, Driver driver, DateTime from, DateTime to)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var gpsData = _unitOfWork.GpsDataRepository
                    .IncludeRelation<DriverEntity>(r => r.Driver)
                    .IncludeRelation<DriverEntity>(r => r.Driver2)
                    .IncludeRelation<VehicleEntity>(r => r.Vehicle)
                    .GetAll()
                    .Where(
                        g =>
                            g.Vehicle.VehicleEntityId == vehicleId &&
                            (from <= g.ArriveDate && to >= g.ArriveDate || from <= g.LeaveDate && to >= g.LeaveDate || from >= g.ArriveDate && to <= g.LeaveDate))
                    .OrderBy(g => g.ArriveDate)
                    .ToList()
                    .Select(
                        g => g.ConvertToBusinessObject())
                    .ToList();
                foreach (var data in gpsData)
                {
                    if (data.Driver != null && data.Driver.DriverId.Value == driver.DriverId.Value
                        || data.Driver2 != null && data.Driver2.DriverId.Value == driver.DriverId.Value)
                    {
                        continue;
                    }
                    // When both slots are already taken, the driver is not added, but the record
                    // is still marked Verified = 1 and updated.
                    if (data.Driver == null)
                    {
                        data.Driver = driver;
                    }
                    else if (data.Driver2 == null)
                    {
                        data.Driver2 = driver;
                    }
                    data.Verified = 1;
                    // Each record is written separately through Update, which converts it and
                    // calls StoreInMemoryChanges, even though it was loaded without tracking.
                    Update(data);
                }
            }
        }

        /// <summary>
        /// For the vehicle's records overlapping [from, to], clears whichever slots hold one of the
        /// listed drivers and resets Verified to 0. Every loaded record is passed to Update,
        /// including ones left unchanged.
        /// </summary>
        public void RemoveDriverAssignments(int vehicleId, List<int> driverIds, DateTime from, DateTime to)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var gpsData = _unitOfWork.GpsDataRepository
                    .IncludeRelation<DriverEntity>(r => r.Driver)
                    .IncludeRelation<DriverEntity>(r => r.Driver2)
                    .IncludeRelation<VehicleEntity>(r => r.Vehicle)
                    .GetAll()
                    .Where(
                        g =>
                            g.Vehicle.VehicleEntityId == vehicleId &&
                            (from <= g.ArriveDate && to >= g.ArriveDate || from <= g.LeaveDate && to >= g.LeaveDate || from >= g.ArriveDate && to <= g.LeaveDate))
                    .OrderBy(g => g.ArriveDate)
                    .ToList()
                    .Select(g => g.ConvertToBusinessObject())
                    .ToList();
                foreach (var data in gpsData)
                {
                    if (data.Driver != null && driverIds.Contains(data.Driver.DriverId.Value))
                    {
                        data.Driver = null;
                        data.Verified = 0;
                    }

                    if (data.Driver2 != null && driverIds.Contains(data.Driver2.DriverId.Value))
                    {
                        data.Driver2 = null;
                        data.Verified = 0;
                    }
                    Update(data);
                }
            }
        }

        /// <summary>
        /// For each period built from the given days, finds the vehicle's records overlapping it.
        /// Records that still have a driver keep the driver but lose the vehicle; records with no
        /// driver at all are deleted.
        /// </summary>
        public void RemoveVehicleBorderCrossings(int vehicleId, List<DateTime> dates)
        {
            List<DriverEventsPeriod> periods = _daysToPeriodConverter.ConvertDaysToPeriod(dates);

            using (_unitOfWork.SetNoTracking())
            {
                var query = _unitOfWork.GpsDataRepository
                    .IncludeRelation<DriverEntity>(r => r.Driver)
                    .IncludeRelation<DriverEntity>(r => r.Driver2)
                    .IncludeRelation<VehicleEntity>(r => r.Vehicle)
                    .GetAll()
                    .Where(g => g.Vehicle.VehicleEntityId == vehicleId);

                // The predicate starts as false and gains one OR clause per period, so an empty
                // day list matches nothing and changes nothing.
                Expression<Func<GpsDataEntity, bool>> predicate = PredicateBuilder.False<GpsDataEntity>();

                foreach (DriverEventsPeriod period in periods)
                {
                    // Each lambda captures that iteration's own period, because a foreach variable
                    // is fresh on every pass. The clause is the same three-way overlap test used
                    // by the loaders.
                    predicate = PredicateBuilder.Or<GpsDataEntity>(predicate,
                                                                   g =>
                                                                       period.StartDate <= g.ArriveDate &&
                                                                       period.EndDate >= g.ArriveDate ||
                                                                       period.StartDate <= g.LeaveDate &&
                                                                       period.EndDate >= g.LeaveDate ||
                                                                       period.StartDate >= g.ArriveDate &&
                                                                       period.EndDate <= g.LeaveDate);
                }

                // Compiling turns the predicate into a delegate, so the Where binds to the
                // in-memory overload: the period filter runs over the records returned by the
                // vehicle query.
                var gpsData = query.Where(predicate.Compile())
                                   .OrderBy(g => g.ArriveDate)
                                   .ToList()
                                   .Select(g => g.ConvertToBusinessObject()).ToList();

                foreach (GpsData data in gpsData)
                {
                    // A record with any driver is kept for that driver and only detached from the
                    // vehicle.
                    if (data.Driver != null || data.Driver2 != null)
                    {
                        data.Vehicle = null;
                        Update(data);
                    }
                    else
                    {
                        Delete(data);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors RemoveVehicleBorderCrossings for a driver: records in the driver's periods where
        /// the driver holds either slot are loaded, using the same false-seeded OR of per-period
        /// overlap clauses.
        /// </summary>
        public void RemoveDriverBorderCrossings(int driverId, List<DateTime> dates)
        {
            List<DriverEventsPeriod> periods = _daysToPeriodConverter.ConvertDaysToPeriod(dates);


            using (_unitOfWork.SetNoTracking())
            {
                var query = _unitOfWork.GpsDataRepository
                    .IncludeRelation<DriverEntity>(r => r.Driver)
                    .IncludeRelation<DriverEntity>(r => r.Driver2)
                    .IncludeRelation<VehicleEntity>(r => r.Vehicle)
                    .GetAll()
                    .Where(g => g.Driver != null && g.DriverEntityId == driverId
                             || g.Driver2 != null && g.Driver2EntityId == driverId);

                Expression<Func<GpsDataEntity, bool>> predicate = PredicateBuilder.False<GpsDataEntity>();

                foreach (DriverEventsPeriod period in periods)
                {
                    predicate = PredicateBuilder.Or<GpsDataEntity>(predicate, g =>
                                                                       period.StartDate <= g.ArriveDate &&
                                                                       period.EndDate >= g.ArriveDate ||
                                                                       period.StartDate <= g.LeaveDate &&
                                                                       period.EndDate >= g.LeaveDate ||
                                                                       period.StartDate >= g.ArriveDate &&
                                                                       period.EndDate <= g.LeaveDate);
                }

                var gpsData = query.Where(predicate.Compile())
                                   .OrderBy(g => g.ArriveDate)
                                   .ToList()
                                   .Select(g => g.ConvertToBusinessObject()).ToList();

                foreach (GpsData data in gpsData)
                {
                    // The driver's slot is cleared and Verified reset to 0 while the record still
                    // has a vehicle or a second driver. Otherwise nothing would remain on it, so
                    // it is deleted. Because of the else-if, a record listing the driver in both
                    // slots has only Driver cleared.
                    if (data.Driver != null && data.Driver.DriverId.Value == driverId)
                    {
                        if (data.Vehicle != null || data.Driver2 != null)
                        {
                            data.Driver = null;
                            data.Verified = 0;
                            Update(data);
                        }
                        else
                        {
                            Delete(data);
                        }
                    }
                    else if (data.Driver2 != null && data.Driver2.DriverId.Value == driverId)
                    {
                        // Same rule for the second slot: the record survives if it still has a
                        // vehicle or a first driver, and is deleted otherwise.
                        if (data.Vehicle != null || data.Driver != null)
                        {
                            data.Driver2 = null;
                            data.Verified = 0;
                            Update(data);
                        }
                        else
                        {
                            Delete(data);
                        }
                    }
                }
            }
        }
    }
}
