/*
 * Loads and stores trip parts through the shared unit of work and converts entities to TripPart
 * business objects. Each loader includes currency, country, part rates and each rate's currency
 * first, so the conversion runs on entities with those relations loaded. Callers get the parts as
 * a flat list for one trip, grouped by trip id, tagged with their driver for a period, or as a
 * single part. Add and RemoveAll only queue changes on the unit of work, and Add writes the new
 * key back through an after-commit callback.
 */
using ObvoRa.DataAccess;
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Trips.TripParts;

namespace ObvoRa.DataModel.Storage
{
    public class TripPartStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public TripPartStorage(IUnitOfWork unitOfWork)
        {
            if (unitOfWork == null)
                throw new Exception("UnitOfWork nie może być nullem");
            _unitOfWork = unitOfWork;
        }

        public List<DriverWithResult<TripPart>> LoadAllForeignPartsInPeriod(List<int> drivers, DateTime startTime,
            DateTime endTime)
        {
            using (_unitOfWork.SetNoTracking())
            {
                // A part is kept when its trip has no destination country or one not marked
                // Homeland, its trip's driver is in drivers, and PartDate lies between startTime
                // and endTime with both ends included. A part dated exactly at endTime is
                // returned.
                return
                    _unitOfWork.TripParts.IncludeRelation(entity => entity.Trip)
                        .IncludeRelation(entity => entity.AmountCurrency)
                        .IncludeRelation(entity => entity.Country)
                        .IncludeRelation(entity => entity.PartRates)
                        .IncludeRelation(entity => entity.PartRates.Select(y => y.RateCurrency))
                        .GetAll()
                        .Where(
                            tripPartsEntity =>
                                (tripPartsEntity.Trip.DestinationCountry == null ||
                                 tripPartsEntity.Trip.DestinationCountry.Homeland == false) &&
                                drivers.Contains(tripPartsEntity.Trip.DriverEntityId) &&
                                tripPartsEntity.PartDate >= startTime &&
                                tripPartsEntity.PartDate <= endTime)
                        .ToList()
                        .Select(entity => new DriverWithResult<TripPart>
                        {
                            DriverId = entity.Trip.DriverEntityId,
                            Result = entity.ConvertToBusinessObject()
                        })
                        .ToList();
            }
        }

        public ICollection<TripPart> LoadAll(int tripId)
        {
            // This overload runs without a no-tracking scope, unlike the other loaders.
            return
                _unitOfWork.TripParts.IncludeRelation(entity => entity.AmountCurrency)
                    .IncludeRelation(entity => entity.Country)
                    .IncludeRelation(entity => entity.PartRates)
                    .IncludeRelation(entity => entity.PartRates.Select(y => y.RateCurrency))
                    .GetAll()
                    .Where(tripPartsEntity => tripPartsEntity.TripEntityId == tripId)
                    .ToList()
                    .Select(entity => entity.ConvertToBusinessObject())
                    .ToList();
        }

        public Dictionary<int, List<TripPart>> LoadAll(List<int> tripIds)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var entities =
                    _unitOfWork.TripParts.IncludeRelation(entity => entity.AmountCurrency)
                    .IncludeRelation(entity => entity.Country)
                    .IncludeRelation(entity => entity.PartRates)
                    .IncludeRelation(entity => entity.PartRates.Select(y => y.RateCurrency))
                    .GetAll()
                    .Where(tripPartsEntity => tripIds.Contains(tripPartsEntity.TripEntityId))
                    .ToList();

                // Groups the loaded parts by trip id. For rows with trip ids 5, 5 and 7, the
                // result is {5: [a, b], 7: [c]}. A requested trip id with no parts gets no key at
                // all, so callers must use ContainsKey or TryGetValue.
                var parts = new Dictionary<int, List<TripPart>>();
                foreach (var entity in entities)
                {
                    if (!parts.ContainsKey(entity.TripEntityId))
                    {
                        parts[entity.TripEntityId] = new List<TripPart>();
                    }
                    parts[entity.TripEntityId].Add(entity.ConvertToBusinessObject());
                }

                return parts;
            }
        }

        public void RemoveAll(int tripId)
        {
            // The delete runs through DeleteByExpression on the repository and does not load the
            // parts first.
            _unitOfWork.TripParts.DeleteByExpression(item => item.TripEntityId == tripId);
        }

        public void Add(TripPart tripParts)
        {
            var tripEntity = tripParts.ConvertToEntity();
            _unitOfWork.TripParts.Add(tripEntity);
            // tripParts.Id receives the entity's key only when the after-commit actions run, not
            // right after Add returns.
            _unitOfWork.AddAfterCommitAction(() =>
            {
                tripParts.Id = tripEntity.TripPartEntityId;
            });
        }

        public TripPart Load(int id)
        {
            // GetByExpression selects the part with the filter below, and the result is then
            // converted with its included relations.
            return _unitOfWork.TripParts
                .IncludeRelation(entity => entity.AmountCurrency)
                .IncludeRelation(entity => entity.Country)
                .IncludeRelation(entity => entity.PartRates)
                .IncludeRelation(entity => entity.PartRates.Select(y => y.RateCurrency))
                .GetByExpression(entity => entity.TripEntityId == id).ConvertToBusinessObject();
        }
    }
}
