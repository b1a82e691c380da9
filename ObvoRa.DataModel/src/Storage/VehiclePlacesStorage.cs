/*
 * Reads and deletes a vehicle's place entries, matching them through the ids of all of the
 * vehicle's identifications. Load selects the entries that overlap a time window and projects them
 * into light DTOs that carry the driver card number and issuing nation. It then converts them to
 * business objects and sorts them by start time, then end time. DeleteOldVehiclePlaces removes
 * entries for the same identifications, either all of them or only those ending by a time limit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Storage
{
    public class VehiclePlacesStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public VehiclePlacesStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }
        public ICollection<VehicleSourcePlace> Load(Vehicle vehicle, DateTime startTime, DateTime endTime)
        {
            // A null vehicle yields null, not an empty collection, so callers must check for it.
            if (vehicle == null)
                return null;
            // The ids are gathered into a list first, so the query below can test each entry's
            // identification with Contains.
            var vehicleIdentifications = vehicle.VehicleIdentifications.Select(i => i.VehicleIdentificationId).ToList();
            // An entry overlaps the window when it ends at or after startTime and starts at or
            // before endTime, so an entry touching either boundary counts; for a 10:00–12:00
            // window, an entry from 08:00 to 10:00 is kept. The stored entry type is cast to
            // DriverPlace.PlaceEntryType. ToList runs the query before ConvertToBusinessObject, so
            // the conversion and sorting happen in memory.
            var placesList = _unitOfWork.VehiclePlaces.IncludeRelation(i => i.DriverCard)
                .IncludeRelation(i => i.VehicleIdentification).GetAll()
                .Where(i => vehicleIdentifications.Contains(i.VehicleIdentification.VehicleIdentificationEntityId))
                .Where(a => a.EndTime >= startTime && a.StartTime <= endTime).Select( x => new VehicleSourcePlaceLightDto()
                {
                    PlaceId = x.VehiclePlaceEntityId, EntryType = (DriverPlace.PlaceEntryType)x.EntryType,
                    NationCode = x.NationCode, StartTime = x.StartTime, EndTime = x.EndTime, GnssLatitude = x.GnssLatitude, 
                    GnssLongitude = x.GnssLongitude, GnssTimeStamp = x.GnssTimeStamp, DriverCardId = x.DriverCardEntityId, 
                    DriverCardNumber = x.DriverCard.CardNumber, CardIssuingNationCode = x.DriverCard.CardIssuingNationCode, 
                    VehicleIdentificationEntityId = x.VehicleIdentificationEntityId,
                    VehicleIdentification = x.VehicleIdentification,Modified=x.Modified,
                }).ToList().ConvertToBusinessObject()
                .OrderBy(activity => activity.StartTime).ThenBy(activity => activity.EndTime).ToList();
            return placesList.ToList();
        }

        public void DeleteOldVehiclePlaces(Vehicle vehicle, DateTime? timeLimit)
        {
            var vehicleIdentificationIds = vehicle.VehicleIdentifications.Select(i => i.VehicleIdentificationId).ToList();
            // A vehicle with no identifications has nothing to match, so the method returns
            // without deleting.
            if (!vehicleIdentificationIds.Any()) return;
            // With no time limit, every entry for the vehicle's identifications is removed.
            if (timeLimit == null)
            {
                _unitOfWork.VehiclePlaces.DeleteByExpression(x =>
                    vehicleIdentificationIds.Any((y) => y == x.VehicleIdentificationEntityId));
                return;
            }
            // Entries ending exactly at the limit are deleted as well, since the test is EndTime
            // <= timeLimit.
            _unitOfWork.VehiclePlaces.DeleteByExpression(x =>x.EndTime <= timeLimit && vehicleIdentificationIds.Any((y) => y == x.VehicleIdentificationEntityId));

        }
    }
}
