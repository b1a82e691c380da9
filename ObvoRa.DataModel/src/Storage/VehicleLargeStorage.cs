/*
 * Persists a vehicle together with its large per-vehicle data sets (driver activities, places,
 * card activities, out-of-scope records, events, faults, odometer readings, GNSS place records and
 * locks) through one shared unit of work. The public entry points look the vehicle up by
 * registration number. An unknown vehicle is stored and all its child data is inserted wholesale;
 * a known one is first merged with the stored record, and its child data is reconciled category by
 * category. Both paths store the vehicle before passing a registration-number-to-identification-id
 * map to every child collection. Reconciliation loads existing rows per identification id, hands
 * them with the incoming items to a merge helper, and writes only the new and changed elements it
 * reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Collections;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Storage.Interfaces;
using ObvoRa.DataModel.Storage.UnityExtensions;
using ObvoRa.DataModel.Containers.DriverActivity;
using Driver = ObvoRa.DataModel.Containers.Driver.Driver;

namespace ObvoRa.DataModel.Storage
{
    /// <summary>
    /// Klasa bazy danych: Vehicle
    /// </summary>
    public class VehicleLargeStorage : IVehicleLargeStorage
    {
        /// <summary>
        /// Used by every read and write in the class and handed to each helper storage, so the
        /// vehicle record and its child rows all go through the same unit of work.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Writes the vehicle record itself. It is built in the constructor over the same unit of
        /// work as _unitOfWork.
        /// </summary>
        private readonly VehicleStorage _vehicleStorage;

        #region Const

        public VehicleLargeStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
            _vehicleStorage = new VehicleStorage(_unitOfWork);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Pobierz pojazd dużego rozmiaru
        /// </summary>
        /// <param name="vehicle">Pojazd, którego dane są pobierane</param>
        /// <returns>Pojazd dużego rozmiaru</returns>
        public VehicleLarge Load(Containers.Vehicle.Vehicle vehicle)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Dodaj lub zaktualizuj rekord w bazie danych: pojazd, TYLKO jego ID
        /// </summary>
        /// <param name="vehicle">Pojazd dodawany lub zapisywany w istniejącym rekordzie</param>
        /// <returns>Operacja na obiekcie bazy danych.</returns>
        public AddOrUpdateStatus AddOrUpdateOnlyId(VehicleLarge vehicle)
        {
            // The registration number is the only key used to choose between insert and update.
            // This method writes only the vehicle record; none of the large child collections are
            // touched.
            var vehicleEntity = _unitOfWork.GetVehicleEntityByRegistrationNumber(vehicle.Vehicle.RegistrationNumber);

            if (vehicleEntity == null)
            {
                _vehicleStorage.Add(vehicle.Vehicle);
                return AddOrUpdateStatus.Add;
            }

            // The caller's IsActive value is saved before the merge because the merged object
            // replaces vehicle.Vehicle. It is written back afterwards so the incoming flag wins
            // over the stored one.
            var ignoreInActive = vehicle.Vehicle.IsActive;
            vehicle.Vehicle = vehicleEntity.ConvertToBusinessObject().MergeVehicleInVehicleLarge(vehicle.Vehicle);
            vehicle.Vehicle.IsActive = ignoreInActive;

            _vehicleStorage.AddOrUpdate(vehicle.Vehicle);
            return AddOrUpdateStatus.Update;
        }

        /// <summary>
        /// Dodaj lub zaktualizuj rekord w bazie danych: pojazd oraz kierowcy jemu pzjednani
        /// </summary>
        /// <param name="vehicle">Pojazd dodawany lub zapisywany w istniejącym rekordzie</param>
        /// <param name="driversOnVehicle">kierowcy przypisany do diagnozowanego pojazdu</param>
        public AddOrUpdateStatus AddOrUpdate(
            VehicleLarge vehicle,
            ICollection<Driver> driversOnVehicle)
        {
            // Same lookup as AddOrUpdateOnlyId, but both branches also write the child
            // collections. driversOnVehicle is passed on only for resolving driver cards on
            // odometer values.
            var vehicleEntity = _unitOfWork.GetVehicleEntityByRegistrationNumber(vehicle.Vehicle.RegistrationNumber);

            if (vehicleEntity == null)
            {
                Add(vehicle, driversOnVehicle);
                return AddOrUpdateStatus.Add;
            }

            // As in AddOrUpdateOnlyId, the incoming IsActive flag survives the merge, and
            // UpdateEntity then works on the merged vehicle object.
            var ignoreInActive = vehicle.Vehicle.IsActive;
            vehicle.Vehicle = vehicleEntity.ConvertToBusinessObject().MergeVehicleInVehicleLarge(vehicle.Vehicle);
            vehicle.Vehicle.IsActive = ignoreInActive;

            UpdateEntity(vehicle, driversOnVehicle);
            return AddOrUpdateStatus.Update;
        }

        #endregion


        #region Private Methods

        /// <memthod>
        /// Dodawanie pojazd dużego rozmiaru
        /// </memthod>
        private void Add(
            VehicleLarge vehicle,
            ICollection<Driver> driversOnVehicle)
        {
            // The vehicle is stored before anything else so that the registration-number map built
            // next reads the vehicle's identifications as they stand after this call.
            _vehicleStorage.Add(vehicle.Vehicle);

            
            ActualizeVehicleIdentificationIdsBasedOnVehicleRegistrationNumbers(vehicle);

            // The null-conditional conversions keep a missing category null, which
            // BulkInsertLargeData then skips; an empty category becomes an empty Add call. No
            // comparison with stored rows happens on this path, since no vehicle entity was found.
            var activity = vehicle.DriverActivities?.ConvertToEntity();
            var places = vehicle.DriverPlaces?.ConvertToEntity();
            var cardActivities = vehicle.DriverCardActivities?.ConvertToEntity();
            var outOfScopes = vehicle.DriverOutOfScopes?.ConvertToEntity();
            // Odometer values are never null here, because PrepareVehicleOdometerValues returns an
            // empty list when there are no card insertion records, so the odometer Add in
            // BulkInsertLargeData always runs.
            var vehicleOdometerValues = PrepareVehicleOdometerValues(vehicle, driversOnVehicle).Select(e => e.ConvertToEntity()).ToList();
            var vehicleFaults = vehicle.Faults?.Select(e => e.ConvertToEntity()).ToList();
            var vehicleEvents = vehicle.Events?.Select(e => e.ConvertToEntity()).ToList();
            var vehicleGnssPlaceRecords = vehicle.GnssPlaceRecords?.Select(e => e.ConvertToEntity()).ToList();
            var vehicleLocks = vehicle.VehicleLocks?.Select(x => x.ConvertToEntity()).ToList();

            BulkInsertLargeData(
                activity, places, cardActivities, outOfScopes,
                vehicleOdometerValues, vehicleFaults, vehicleEvents, vehicleGnssPlaceRecords, vehicleLocks);
        }

        /// <memthod>
        /// Aktualizowanie pojazdu dużego rozmiaru z uwzględnieniem scalenia danych
        /// </memthod>
        private void UpdateEntity(VehicleLarge vehicle, ICollection<Driver> driversOnVehicle)
        {
            // Unlike Add, each category is reconciled against stored rows instead of inserted
            // wholesale, so only the elements the merge helpers report as new or changed are
            // written.
            _vehicleStorage.AddOrUpdate(vehicle.Vehicle);

            ActualizeVehicleIdentificationIdsBasedOnVehicleRegistrationNumbers(vehicle);

            // Activities are handed to VehicleActivityStorage as a whole, while the other
            // categories are split per identification id in the helpers below. Only the odometer
            // step needs driversOnVehicle.
            AddOrUpdateActivities(vehicle);
            AddOrUpdatePlaces(vehicle);
            AddOrUpdateCardActivities(vehicle);
            AddOrUpdateOutOfScopes(vehicle);
            AddOrUpdateEvents(vehicle);
            AddOrUpdateFaults(vehicle);
            AddOrUpdateOdometerValues(vehicle, driversOnVehicle);
            AddOrUpdateGnssPlaceRecords(vehicle);
            AddOrUpdateVehicleLocks(vehicle);
        }

        #region BulkInserts

        /// <memthod>
        /// Update VehicleIdentificationId in large data
        /// </memthod>
        private void ActualizeVehicleIdentificationIdsBasedOnVehicleRegistrationNumbers(VehicleLarge vehicle)
        {
            // Builds a map from registration number text to VehicleIdentificationId. For example,
            // identifications AB1 with id 5 and CD2 with id 9 give the map {AB1: 5, CD2: 9}.
            var registrationDictionary =
                vehicle.Vehicle.VehicleIdentifications.ToDistinctDictionary(i => i.RegistrationNumber.Value, i => i.VehicleIdentificationId);

            // All eight collections receive the same map. The per-identification grouping in the
            // update helpers reads VehicleIdentificationId after these calls, so this step must
            // stay before them.
            vehicle.DriverActivities.ActualizeVehicleIdentificationIdBasedOnVehicleRegistrationNumber(registrationDictionary);
            vehicle.DriverPlaces.ActualizeVehicleIdentificationIdBasedOnVehicleRegistrationNumber(registrationDictionary);
            vehicle.DriverCardActivities.ActualizeVehicleIdentificationIdBasedOnVehicleRegistrationNumber(registrationDictionary);
            vehicle.DriverOutOfScopes.ActualizeVehicleIdentificationIdBasedOnVehicleRegistrationNumber(registrationDictionary);
            vehicle.Faults.ActualizeVehicleIdentificationIdBasedOnVehicleRegistrationNumber(registrationDictionary);
            vehicle.Events.ActualizeVehicleIdentificationIdBasedOnVehicleRegistrationNumber(registrationDictionary);
            vehicle.GnssPlaceRecords.ActualizeVehicleIdentificationIdBasedOnVehicleRegistrationNumber(registrationDictionary);
            vehicle.VehicleLocks.ActualizeVehicleIdentificationIdBasedOnVehicleRegistrationNumber(registrationDictionary);
        }

        /// <memthod>
        /// Dodaj lub zaktualizuj v BD o aktywnoćiach pojazdu.
        /// </memthod>
        private void AddOrUpdateActivities(VehicleLarge vehicle)
        {
            // A fresh VehicleActivityStorage over the shared unit of work is created per call. It
            // receives the whole activity collection, with no null check at this level.
            var activityStorage = new VehicleActivityStorage(_unitOfWork);
            activityStorage.AddOrUpdate(vehicle.Vehicle, vehicle.DriverActivities);
        }

        /// <memthod>
        /// Dodaj lub zaktualizuj w BD o danych lokalizacyjnych pojazdu.
        /// </memthod>
        private void AddOrUpdatePlaces(VehicleLarge vehicle)
        {
            // A null category means there is nothing to reconcile, and stored place rows are left
            // as they are.
            if (vehicle.DriverPlaces == null)
                return;

            // One query and merge per distinct identification id. For example, places with ids 3,
            // 3, 7, 7, 7 give two calls: two items for id 3 and three for id 7.
            foreach (var places in vehicle.DriverPlaces.GroupBy(i => i.VehicleIdentificationId))
            {
                AddOrUpdatePlaces(places.ToList(), places.Key);
            }
        }

        /// <memthod>
        /// Dodaj lub zaktualizuj w BD o danych lokalizacyjnych pojazdu.
        /// </memthod>
        private void AddOrUpdatePlaces(List<VehicleSourcePlace> vahiclePlaces, int vehicleIdentificationId)
        {
            // Loads every stored place row for this identification id, with its related
            // identification, and converts them so the merge compares business objects on both
            // sides.
            var existPlaceInDb = _unitOfWork.VehiclePlaces
                .IncludeRelation(i => i.VehicleIdentification)
                .GetAll()
                .Where(place => place.VehicleIdentificationEntityId == vehicleIdentificationId)
                .ToList()
                .ConvertToBusinessObject();

            // NoChangeEventMerge splits the result into new and changed places. Either list may be
            // null or empty, and only a non-empty list reaches the database.
            var mergeResult = NoChangeEventMerge.Merge(existPlaceInDb, vahiclePlaces);

            var addDataElement = mergeResult.NewAddElements;
            var changedDataElements = mergeResult.ChangedElements;

            if (addDataElement != null && addDataElement.Any())
            {
                var addEntities = addDataElement.ConvertToEntity();
                _unitOfWork.VehiclePlaces.Add(addEntities);
            }

            if (changedDataElements != null && changedDataElements.Any())
            {
                var updateEntities = changedDataElements.ConvertToEntity();
                _unitOfWork.VehiclePlaces.Update(updateEntities);
            }
        }

        /// <memthod>
        /// Dodaj lub zaktualizuj v BD o aktywnoćiach kart kierowców pojazdu.
        /// </memthod>
        private void AddOrUpdateCardActivities(VehicleLarge vehicle)
        {
            // A null category leaves stored card activity rows untouched.
            if (vehicle.DriverCardActivities == null)
                return;

            // Grouped by identification id so each call compares against stored rows of one
            // identification only.
            foreach (var cardActivities in vehicle.DriverCardActivities.GroupBy(i => i.VehicleIdentificationId))
            {
                AddOrUpdateCardActivities(cardActivities.ToList(), cardActivities.Key);
            }
        }

        /// <memthod>
        /// Dodaj lub zaktualizuj w BD o aktywnoćiach kart kierowców pojazdu.
        /// </memthod>
        private void AddOrUpdateCardActivities(List<VehicleSourceCardActivity> vehicleCardActivities, int vehicleIdentificationId)
        {
            // Stored card activities for this identification id are loaded and converted to
            // business objects before merging.
            var existActivityInDb = _unitOfWork.VehicleCardActivities
                .IncludeRelation(i => i.VehicleIdentification)
                .GetAll()
                .Where(i => i.VehicleIdentificationEntityId == vehicleIdentificationId)
                .ToList()
                .ConvertToBusinessObject();

            // Same merge helper as places, with the same rule that only non-empty new or changed
            // lists are written.
            var mergeResult = NoChangeEventMerge.Merge(existActivityInDb, vehicleCardActivities);

            var addDataElement = mergeResult.NewAddElements;
            var changedDataElements = mergeResult.ChangedElements;

            if (addDataElement != null && addDataElement.Any())
            {
                var addEntities = addDataElement.ConvertToEntity();
                _unitOfWork.VehicleCardActivities.Add(addEntities);
            }

            if (changedDataElements != null && changedDataElements.Any())
            {
                var updateEntities = changedDataElements.ConvertToEntity();
                _unitOfWork.VehicleCardActivities.Update(updateEntities);
            }
        }

        /// <memthod>
        /// Dodaj lub zaktualizuj w BD o danych o pracach poza zakresem wykonywanych przez pojazd.
        /// </memthod>
        private void AddOrUpdateOutOfScopes(VehicleLarge vehicle)
        {
            // A null category leaves stored out-of-scope rows untouched.
            if (vehicle.DriverOutOfScopes == null)
                return;

            // One reconciliation per distinct identification id, as for places and card
            // activities.
            foreach (var outOfScopes in vehicle.DriverOutOfScopes.GroupBy(i => i.VehicleIdentificationId))
            {
                AddOrUpdateOutOfScopes(outOfScopes.ToList(), outOfScopes.Key);
            }
        }

        /// <memthod>
        /// Dodaj lub zaktualizuj v BD o danych o zdażeniach na pojeździe.
        /// </memthod>
        private void AddOrUpdateEvents(VehicleLarge vehicle)
        {
            // A null category leaves stored event rows untouched.
            if (vehicle.Events == null)
                return;

            // Events are grouped by identification id, giving one query and merge per id.
            foreach (var vehicleEvents in vehicle.Events.GroupBy(i => i.VehicleIdentificationId))
            {
                AddOrUpdateEvents(vehicleEvents.ToList(), vehicleEvents.Key);
            }
        }

        /// <memthod>
        /// Dodaj lub zaktualizuj w BD o danych o zdażeniach na pojeździe.
        /// </memthod>
        private void AddOrUpdateEvents(List<VehicleEvent> events, int vehicleIdentificationId)
        {
            // Events are converted item by item with Select rather than with a list conversion,
            // and existing rows are filtered on the identification id only.
            var existEventsInDb = _unitOfWork.VehicleEvents
                .IncludeRelation(i => i.VehicleIdentification)
                .GetAll()
                .Where(i => i.VehicleIdentificationEntityId == vehicleIdentificationId)
     .ToList()
                .Select(e => e.ConvertToBusinessObject()).ToList();

            // Events use their own merge helper, VehicleEventMerge, instead of NoChangeEventMerge.
            var mergeResult = VehicleEventMerge.Merge(existEventsInDb, events);

            var addDataElement = mergeResult.NewAddElements;
            var changedDataElements = mergeResult.ChangedElements;

            if (addDataElement != null && addDataElement.Any())
            {
                var addEntities = addDataElement.Select(e => e.ConvertToEntity()).ToList();

                _unitOfWork.VehicleEvents.Add(addEntities);
            }

            if (changedDataElements != null && changedDataElements.Any())
            {
                var updateEntities = changedDataElements.Select(e => e.ConvertToEntity()).ToList();

                _unitOfWork.VehicleEvents.Update(updateEntities);
            }
        }

        /// <memthod>
        /// Dodaj lub zaktualizuj v BD o błędach na pojeździe.
        /// </memthod>
        private void AddOrUpdateFaults(VehicleLarge vehicle)
        {
            // A null category leaves stored fault rows untouched.
            if (vehicle.Faults == null)
                return;

            // Faults are grouped by identification id, giving one query and merge per id.
            foreach (var vehicleFaults in vehicle.Faults.GroupBy(i => i.VehicleIdentificationId))
            {
                AddOrUpdateFaults(vehicleFaults.ToList(), vehicleFaults.Key);
            }
        }

        /// <memthod>
        /// Dodaj lub zaktualizuj w BD o błędach na pojeździe.
        /// </memthod>
        private void AddOrUpdateFaults(List<VehicleFault> events, int vehicleIdentificationId)
        {
            // Stored faults for this identification id are loaded with their related
            // identification and converted item by item.
            var existEventsInDb = _unitOfWork.VehicleFaults
                .IncludeRelation(i => i.VehicleIdentification)
                .GetAll()
                .Where(i => i.VehicleIdentificationEntityId == vehicleIdentificationId)
                .ToList()
                .Select(e => e.ConvertToBusinessObject()).ToList();

            // Faults use VehicleFaultMerge; new elements are added and changed ones updated, each
            // only when non-empty.
            var mergeResult = VehicleFaultMerge.Merge(existEventsInDb, events);

            var addDataElement = mergeResult.NewAddElements;
            var changedDataElements = mergeResult.ChangedElements;

            if (addDataElement != null && addDataElement.Any())
            {
                var addEntities = addDataElement.Select(e => e.ConvertToEntity()).ToList();

                _unitOfWork.VehicleFaults.Add(addEntities);
            }

            if (changedDataElements != null && changedDataElements.Any())
            {
                var updateEntities = changedDataElements.Select(e => e.ConvertToEntity()).ToList();

                _unitOfWork.VehicleFaults.Update(updateEntities);
            }
        }

        /// <memthod>
        /// Dodaj lub zaktualizuj v BD o danych o pracach poza zakresem wykonywanych przez pojazd.
        /// </memthod>
        private void AddOrUpdateOutOfScopes(List<VehicleSourceOutOfScope> vehicleOutOfScopes, int vehicleIdentificationId)
        {
            // Loads the stored out-of-scope rows for one identification id for comparison with the
            // incoming group.
            var existOutOfScopesInDb = _unitOfWork.VehicleOutOfScopes
                .IncludeRelation(i => i.VehicleIdentification)
                .GetAll()
                .Where(i => i.VehicleIdentificationEntityId == vehicleIdentificationId)
                .ToList()
                .ConvertToBusinessObject();

            // Same NoChangeEventMerge rule as places: only non-empty new or changed lists are
            // written.
            var mergeResult = NoChangeEventMerge.Merge(existOutOfScopesInDb, vehicleOutOfScopes);

            var addDataElement = mergeResult.NewAddElements;
            var changedDataElements = mergeResult.ChangedElements;

            if (addDataElement != null && addDataElement.Any())
            {
                var addEntities = addDataElement.ConvertToEntity();
                _unitOfWork.VehicleOutOfScopes.Add(addEntities);
            }

            if (changedDataElements != null && changedDataElements.Any())
            {
                var updateEntities = changedDataElements.ConvertToEntity();
                _unitOfWork.VehicleOutOfScopes.Update(updateEntities);
            }
        }

        /// <memthod>
        /// Dodaj lub zaktualizuj w BD o odczytach stanu licznika drogi pojazdu.
        /// </memthod>
        private void AddOrUpdateOdometerValues(
            VehicleLarge vehicle,
            ICollection<Driver> driversOnVehicle)
        {
            // Odometer data comes from the card insertion and withdrawal records. With none,
            // stored odometer rows are not touched.
            if (vehicle.DriverCardInsertionWithdrawal == null)
                return;

            // Unlike the other categories there is no grouping: every prepared value carries the
            // vehicle's LastVehicleIdentification id, so stored rows are loaded for that one id
            // only.
            var vehicleOdometerValues = PrepareVehicleOdometerValues(vehicle, driversOnVehicle);

            // Both the identification and driver card relations are loaded for the stored rows
            // before conversion.
            var existOdometerValuesInDb = _unitOfWork.VehicleOdometerValues
                .IncludeRelation(i => i.VehicleIdentification)
                .IncludeRelation(i => i.DriverCard)
                .GetAll()
                .Where(i => i.VehicleIdentificationEntityId == vehicle.Vehicle.LastVehicleIdentification.VehicleIdentificationId)
                .ToList()
                .Select(i => i.ConvertToBusinessObject())
                .ToList();

            // VehicleOdometerMerge compares stored and prepared values and reports the new and
            // changed ones.
            var mergeResult = VehicleOdometerMerge.Merge(existOdometerValuesInDb, vehicleOdometerValues);

            var addDataElement = mergeResult.NewAddElements;
            var changedDataElements = mergeResult.ChangedElements;

            // Insertion here is conditioned on the prepared list having items, while the update
            // below checks the changed list itself.
            if (vehicleOdometerValues.Any())
            {
                _unitOfWork.VehicleOdometerValues.Add(addDataElement.Select(i => i.ConvertToEntity()).ToList());
            }

            if (changedDataElements != null && changedDataElements.Any())
            {
                var updateEntities = changedDataElements.Select(i => i.ConvertToEntity()).ToList();
                _unitOfWork.VehicleOdometerValues.Update(updateEntities);
            }
        }

        /// <summary>
        /// Turns card insertion and withdrawal records into odometer values for the vehicle's last
        /// identification. Records with a card number become full values. Records without one are
        /// kept only as midnight readings when the midnight value is above zero, and those are
        /// appended after the card-based values.
        /// </summary>
        private static List<VehicleOdometerValue> PrepareVehicleOdometerValues(
            VehicleLarge vehicle,
            ICollection<Driver> driversOnVehicle)
        {
            // With no insertion records the result is an empty list, never null, so callers can
            // enumerate it directly.
            if (vehicle.DriverCardInsertionWithdrawal == null)
                return new List<VehicleOdometerValue>();

            // Cards of all drivers on the vehicle are pooled, so a card matches by number
            // regardless of which driver owns it. driversOnVehicle must not be null once insertion
            // records exist, since SelectMany throws on a null source.
            var driversCards = driversOnVehicle.SelectMany(x => x.DriverCards).ToList();

            var vehicleOdometerValues = vehicle.DriverCardInsertionWithdrawal.Where(x => x.CardNumber != null).Select(i =>
            {
                // The first card with an equal CardNumber wins. With no match, DriverCardId falls
                // back to 0.
                var driver = driversCards.FirstOrDefault(d => d.CardNumber.Equals(i.CardNumber));

                return new VehicleOdometerValue
                {
                    OdometerInsertionValue = i.VehicleOdometerValueAtInsertion,
                    OdometerWithdrawalValue = i.VehicleOdometerValueAtWithdrawal,
                    CardInsertionDate = i.CardInsertionTime,
                    CardWithdrawalDate = i.CardWithdrawalTime,
                    VehicleIdentificationId = vehicle.Vehicle.LastVehicleIdentification.VehicleIdentificationId,
                    MidnightDate = i.VehicleOdometerMidnightDate,
                    OdometerMidnightValue = i.VehicleOdometerValueMidnight,
                    DriverCardId = driver?.DriverCardId ?? 0
                };
            }).ToList();

            // For records with card A (matched to id 12), card B (unmatched), no card with
            // midnight 0, and no card with midnight 150000, the result holds three values: A with
            // DriverCardId 12, B with 0, and a midnight-only value of 150000. The zero-midnight
            // record is dropped.
            var vehicleOdometerMidnightValues = vehicle.DriverCardInsertionWithdrawal.Where(x => x.CardNumber == null && x.VehicleOdometerValueMidnight > 0 ).Select(x =>
                    new VehicleOdometerValue
                    {
                        VehicleIdentificationId = vehicle.Vehicle.LastVehicleIdentification.VehicleIdentificationId,
                        MidnightDate = x.VehicleOdometerMidnightDate,
                        OdometerMidnightValue = x.VehicleOdometerValueMidnight
                    }).ToList();

            if (vehicleOdometerMidnightValues.Any())
            {
                vehicleOdometerValues.AddRange(vehicleOdometerMidnightValues);
            }

            return vehicleOdometerValues;
        }

        /// <memthod>
        /// Dodaj lub zaktualizuj w BD o danych pozycjonowania pojazdu.
        /// </memthod>
        private void AddOrUpdateGnssPlaceRecords(VehicleLarge vehicle)
        {
            // A null category leaves stored GNSS rows untouched.
            if (vehicle.GnssPlaceRecords == null)
                return;

            // Records are grouped twice, by identification id and then by DriverCardId. For
            // example, records for identification 4 with card ids 10, 10 and 0 give two calls: (4,
            // 10) with two items and (4, 0) with one.
            foreach (var gnssPlaceRecords in vehicle.GnssPlaceRecords.GroupBy(i => i.VehicleIdentificationId))
            {
                foreach (var gnssPlaceRecord in gnssPlaceRecords.ToList().GroupBy(i => i.DriverCardId))
                {
                    AddOrUpdateGnssPlaceRecords(gnssPlaceRecord.ToList(), gnssPlaceRecords.Key, gnssPlaceRecord.Key);
                }
            }
        }

        /// <memthod>
        /// Dodaj lub zaktualizuj w BD o danych pozycjonowania pojazdu.
        /// </memthod>
        private void AddOrUpdateGnssPlaceRecords(List<VehicleSourceGnssPlaceRecord> vahicleGnssPlaceRecords, int vehicleIdentificationId, int driverCardEntityId)
        {
            // Stored rows are filtered on both identification id and driver card id, matching the
            // grouping of the incoming records.
            var existPlaceInDb = _unitOfWork.VehicleGnssPlaceRecords
                .IncludeRelation(i => i.VehicleIdentification)
                .GetAll()
                .Where(place => place.VehicleIdentificationEntityId == vehicleIdentificationId)
                .Where(place => place.DriverCardEntityId == driverCardEntityId)
                .ToList()
                .ConvertAll(x => x.ConvertToBusinessObject());

            var mergeResult = NoChangeEventMerge.Merge(existPlaceInDb, vahicleGnssPlaceRecords);

            // Only NewAddElements are used, so this method never updates stored GNSS records.
            var addDataElement = mergeResult.NewAddElements;

            if (addDataElement != null && addDataElement.Any())
            {
                _unitOfWork.VehicleGnssPlaceRecords.Add(addDataElement.ConvertAll(x => x.ConvertToEntity()));
            }
        }

        /// <memthod>
        /// Dodaj lub zaktualizuj w BD o ryglowaniach pojazdu.
        /// </memthod>
        private void AddOrUpdateVehicleLocks(VehicleLarge vehicle)
        {
            // A null category leaves stored lock rows untouched.
            if (vehicle.VehicleLocks == null)
                return;

            // Locks are grouped by identification id, giving one query and merge per id.
            foreach (var vehicleLocks in vehicle.VehicleLocks.GroupBy(i => i.VehicleIdentificationId))
            {
                AddOrUpdateVehicleLocks(vehicleLocks.ToList(), vehicleLocks.Key);
            }
        }

        /// <memthod>
        /// Dodaj lub zaktualizuj w BD o ryglowaniach pojazdu.
        /// </memthod>
        private void AddOrUpdateVehicleLocks(List<VehicleLock> vehicleLocks, int vehicleIdentificationId)
        {
            // Stored locks for this identification id are loaded and converted with ConvertAll
            // before merging.
            var existPlaceInDb = _unitOfWork.VehicleLocks
                .IncludeRelation(i => i.VehicleIdentification)
                .GetAll()
                .Where(place => place.VehicleIdentificationEntityId == vehicleIdentificationId)
                .ToList()
                .ConvertAll(x => x.ConvertToBusinessObject());

            // Locks use VehicleLockMerge; new elements are added and changed ones updated, each
            // only when non-empty.
            var mergeResult = VehicleLockMerge.Merge(existPlaceInDb, vehicleLocks);

            var addDataElement = mergeResult.NewAddElements;
            var changedDataElements = mergeResult.ChangedElements;

            if (addDataElement != null && addDataElement.Any())
            {
                _unitOfWork.VehicleLocks.Add(addDataElement.ConvertAll(x => x.ConvertToEntity()));
            }

            if (changedDataElements != null && changedDataElements.Any())
            {
                var updateEntities = changedDataElements.Select(i => i.ConvertToEntity()).ToList();
                _unitOfWork.VehicleLocks.Update(updateEntities);
            }
        }

        /// <memthod>
        /// operacja Bulk Insert danych
        /// </memthod>
        private void BulkInsertLargeData(
            ICollection<VehicleActivityEntity> activities,
            ICollection<VehiclePlaceEntity> places,
            ICollection<VehicleCardActivityEntity> cardActivities,
            ICollection<VehicleOutOfScopeEntity> outOfScopes,
            ICollection<VehicleOdometerEntity> vehicleOdometerValues,
            ICollection<VehicleFaultEntity> vehicleFaults,
            ICollection<VehicleEventEntity> vehicleEvents,
            ICollection<VehicleGnssPlaceRecordEntity> vehicleGnssPlaceRecords,
            ICollection<VehicleLockEntity> vehicleLocks)
        {
            // Each category is inserted only when its collection is non-null, and an empty
            // collection is still passed to Add. This is called only from Add, after the vehicle
            // has been stored and identification ids applied.
            if (activities != null)
            {
                _unitOfWork.VehicleActivities.Add(activities);
            }

            if (places != null)
            {
                _unitOfWork.VehiclePlaces.Add(places);
            }

            if (cardActivities != null)
            {
                _unitOfWork.VehicleCardActivities.Add(cardActivities);
            }

            if (outOfScopes != null)
            {
                _unitOfWork.VehicleOutOfScopes.Add(outOfScopes);
            }

            if (vehicleOdometerValues != null)
            {
                _unitOfWork.VehicleOdometerValues.Add(vehicleOdometerValues);
            }

            if (vehicleFaults != null)
            {
                _unitOfWork.VehicleFaults.Add(vehicleFaults);
            }

            if (vehicleEvents != null)
            {
                _unitOfWork.VehicleEvents.Add(vehicleEvents);
            }

            if (vehicleGnssPlaceRecords != null)
            {
                _unitOfWork.VehicleGnssPlaceRecords.Add(vehicleGnssPlaceRecords);
            }

            if (vehicleLocks != null)
            {
                _unitOfWork.VehicleLocks.Add(vehicleLocks);
            }
        }

        #endregion

        #endregion
    }
}
