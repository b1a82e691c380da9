/*
 * Reads, soft-deletes, restores and removes driver places through the unit of work. Every public
 * load builds a predicate on DriverPlaceEntity or VehiclePlaceEntity and hands it to one of two
 * private loaders. Those loaders turn tracking off, drop rows flagged IsDeleted, convert the rows
 * to business objects and sort them by start time, then end time. DeleteRange and UnDeleteRange
 * only flip IsDeleted, while DeleteOldDriverPlaces removes rows outright. Time windows use an
 * overlap test: a place counts when it ends at or after startDate and starts at or before endDate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Storage.Interfaces;

namespace ObvoRa.DataModel.Storage
{
    /// <summary>
    /// Places read from driver cards (and, for the vehicle variants, from vehicle units) looked up
    /// through the driver's cards. Deleting only marks places as deleted; loads skip them.
    /// </summary>
    public class DriverPlacesStorage : IDriverPlacesStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public DriverPlacesStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public ICollection<DriverPlace> LoadAll(DriverId driverId)
        {
            // DriverId converts implicitly to int here, so the query expression compares against a
            // plain int captured from a local.
            int id = driverId;
            return Load(x => x.DriverCard.DriverEntityId == id);
        }

        public ICollection<DriverPlace> LoadAll(Driver driver)
        {
            return LoadAll(driver.DriverId);
        }

        public ICollection<DriverPlace> LoadAll(List<Driver> drivers, DateTime startDate, DateTime endDate)
        {
            var ids = drivers.Select(d => d.DriverId.Value).ToList();
            // Overlap example: a place from 08:00 to 10:00 with a window from 09:00 to 12:00
            // passes, because 10:00 >= 09:00 and 08:00 <= 12:00. A place ending at 08:59 fails.
            return Load(x => ids.Contains(x.DriverCard.DriverEntityId) && x.EndTime >= startDate && x.StartTime <= endDate);
        }

        public ICollection<DriverPlace> Load(Driver driver, DateTime startDate, DateTime endDate)
        {
            // Wraps the single driver in a list so it gets the same window filter as the
            // multi-driver load.
            return LoadAll(new List<Driver> { driver }, startDate, endDate);
        }

        public ICollection<DriverPlace> Load(List<int> driverCardIds, DateTime startDate, DateTime endDate)
        {
            // Filters on the place's own card id rather than the card's driver, so only the listed
            // cards count, whichever driver owns them.
            return Load(x => driverCardIds.Contains(x.DriverCardEntityId) && x.EndTime >= startDate && x.StartTime <= endDate);
        }

        public ICollection<VehicleSourcePlace> LoadAllVehiclePlaces(Driver driver)
        {
            var driverId = driver.DriverId.Value;
            // Has no time window; every undeleted vehicle place linked to a card of this driver is
            // returned.
            return LoadVehiclePlaces(x => x.DriverCard.DriverEntityId == driverId);
        }

        public ICollection<VehicleSourcePlace> LoadAllVehiclePlaces(List<Driver> drivers, DateTime startDate, DateTime endDate)
        {
            var ids = drivers.Select(d => d.DriverId.Value).ToList();
            return LoadVehiclePlaces(x => ids.Contains(x.DriverCard.DriverEntityId) && x.EndTime >= startDate && x.StartTime <= endDate);
        }

        public void DeleteRange(ICollection<DriverPlace> placesToDelete)
        {
            if (placesToDelete == null || !placesToDelete.Any()) return;

            // Only places with a positive PlaceId are sent to the store; places that were never
            // saved are skipped. When none remain, no update is issued.
            var ids = placesToDelete.Where(x => x.PlaceId > 0).Select(x => x.PlaceId).ToList();
            if (!ids.Any()) return;

            // Flags the matching rows as deleted in the store without loading them; the column is
            // named through an expression on IsDeleted so it follows the property.
            _unitOfWork.DriverPlaces.UpdateByExpression(x => ids.Contains(x.DriverPlaceEntityId),
                ExpressionExtender.GetPropertyName(() => new DriverPlaceEntity().IsDeleted), true);
        }

        public void UnDeleteRange(Driver driver, DateTime startDate, DateTime endDate)
        {
            var driverId = driver.DriverId.Value;

            // Restores only rows that are currently flagged, that belong to this driver's cards
            // and that overlap the window. It uses the same overlap test as the loads.
            _unitOfWork.DriverPlaces.UpdateByExpression(
                x => x.IsDeleted && x.DriverCard.DriverEntityId == driverId && x.EndTime >= startDate && x.StartTime <= endDate,
                ExpressionExtender.GetPropertyName(() => new DriverPlaceEntity().IsDeleted), false);
        }

        /// <summary>
        /// A null timeLimit removes every place of the driver's cards; otherwise only those ending at
        /// or before the limit. A driver with no cards leaves the store untouched.
        /// </summary>
        public void DeleteOldDriverPlaces(Driver driver, DateTime? timeLimit)
        {
            // Card ids come from the cards the Driver object holds, not from a store query, so
            // cards missing from the object are left alone.
            var cardIds = driver.DriverCards.Select(i => i.DriverCardId).ToList();

            if (!cardIds.Any())
            {
                return;
            }

            // Unlike DeleteRange, both branches remove rows instead of flagging them, so
            // UnDeleteRange cannot bring them back.
            if (!timeLimit.HasValue)
            {
                _unitOfWork.DriverPlaces.DeleteByExpression(x => cardIds.Any(y => y == x.DriverCardEntityId));
                return;
            }

            _unitOfWork.DriverPlaces.DeleteByExpression(x => x.EndTime <= timeLimit && cardIds.Any(y => y == x.DriverCardEntityId));
        }

        private ICollection<DriverPlace> Load(System.Linq.Expressions.Expression<Func<DriverPlaceEntity, bool>> predicate)
        {
            // The no-tracking scope covers the query and its ToList, so the entities are read
            // before tracking returns to normal.
            using (_unitOfWork.SetNoTracking())
            {
                // The first ToList runs the soft-delete filter and the caller's predicate in the
                // query. Conversion and sorting then run in memory on the business objects.
                return _unitOfWork.DriverPlaces.IncludeRelation(i => i.DriverCard).GetAll()
                    .Where(x => !x.IsDeleted)
                    .Where(predicate)
                    .ToList()
                    .ConvertToBusinessObject()
                    .OrderBy(place => place.StartTime).ThenBy(place => place.EndTime)
                    .ToList();
            }
        }

        private ICollection<VehicleSourcePlace> LoadVehiclePlaces(System.Linq.Expressions.Expression<Func<VehiclePlaceEntity, bool>> predicate)
        {
            using (_unitOfWork.SetNoTracking())
            {
                // Rows without a driver card are left out, because the loaders' predicates reach
                // through DriverCard. The projection reads only the columns the light DTO needs,
                // plus the included VehicleIdentification.
                return _unitOfWork.VehiclePlaces.IncludeRelation(i => i.DriverCard)
                    .IncludeRelation(i => i.VehicleIdentification).GetAll()
                    .Where(x => !x.IsDeleted && x.DriverCardEntityId != null)
                    .Where(predicate)
                    .Select(x => new VehicleSourcePlaceLightDto()
                    {
                        PlaceId = x.VehiclePlaceEntityId, EntryType = (DriverPlace.PlaceEntryType)x.EntryType,
                        NationCode = x.NationCode, StartTime = x.StartTime, EndTime = x.EndTime, GnssLatitude = x.GnssLatitude,
                        GnssLongitude = x.GnssLongitude, GnssTimeStamp = x.GnssTimeStamp, DriverCardId = x.DriverCardEntityId,
                        DriverId = x.DriverCard.DriverEntityId, DriverCardNumber = x.DriverCard.CardNumber,
                        CardIssuingNationCode = x.DriverCard.CardIssuingNationCode,
                        VehicleIdentificationEntityId = x.VehicleIdentificationEntityId,
                        VehicleIdentification = x.VehicleIdentification, IsDeleted = x.IsDeleted, Modified = x.Modified,
                    }).ToList().ConvertToBusinessObject()
                    .OrderBy(place => place.StartTime).ThenBy(place => place.EndTime)
                    .ToList();
            }
        }
    }
}
