/*
 * Converts trip items between TripItemEntity and TripItem, singly and as a list. Related country,
 * trip and vehicle are written as foreign-key ids with navigations left null, and read back only
 * when the entity's navigations are loaded; the list form returns items ordered by event date,
 * then event type order.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Trips;

namespace ObvoRa.DataModel.Extensions
{
    public static class TripItemExtension
    {
        public static TripItemEntity ConvertToEntity(this TripItem tripItem)
        {
            var entity = new TripItemEntity {
                TripItemEntityId = tripItem.Id,
                EventDate = tripItem.EventDate,
                Comments = tripItem.Comments,
                DestinationCityName = tripItem.CityName,
                TripVehicleType = tripItem.VehicleType,
                IsTransit = tripItem.IsTransit,
                EventId = tripItem.TripEvent,
                TmsDocument = tripItem.DocNumber,
                TmsType = tripItem.TmsType,
            };

            // Each related object is optional; when it is absent, its id and navigation keep the
            // new entity's defaults.
            if (tripItem.DestinationCountry != null) {
                entity.DestinationCountryId = tripItem.DestinationCountry.Id;
                entity.DestinationCountry = null;
            }

            if (tripItem.Trip != null) {
                entity.TripEntityId = tripItem.Trip.Id;
                entity.Trip = null;
            }

            if (tripItem.Vehicle != null) {
                entity.VehicleId = (int) tripItem.Vehicle.VehicleId;
                entity.Vehicle = null;
            }

            return entity;
        }

        /// <summary>
        /// The trip is linked only through TripId, with no Trip object attached, and notifications
        /// stay off while fields are set.
        /// </summary>
        public static TripItem ConvertToBusinessObject(this TripItemEntity entity)
        {
            var tripItem = new TripItem {
                IsNotifying = false,
                Id = entity.TripItemEntityId,
                EventDate = entity.EventDate,
                Comments = entity.Comments,
                CityName = entity.DestinationCityName,
                VehicleType = entity.TripVehicleType,
                IsTransit = entity.IsTransit,
                TripEvent = entity.EventId,
                DocNumber = entity.TmsDocument,
                TmsType = entity.TmsType,
                TripId = entity.TripEntityId,
            };

            if (entity.DestinationCountry != null) {
                tripItem.DestinationCountry = entity.DestinationCountry.ConvertToCountryObject();
            }

            if (entity.Vehicle != null) {
                tripItem.Vehicle = entity.Vehicle.ConvertToBusinessObject();
            }

            tripItem.IsNotifying = true;
            return tripItem;
        }

        /// <summary>
        /// OrderBy and ThenBy are stable, so items with equal date and type order keep the entity
        /// list order; for example, entries at 14:00 and 09:00 come out with 09:00 first.
        /// </summary>
        public static List<TripItem> ConvertToBusinessObject(this List<TripItemEntity> entities)
        {
            return entities.ConvertAll(x => x.ConvertToBusinessObject()).OrderBy(x => x.EventDate).ThenBy(x => x.EventTypeOrder).ToList();
        }
    }
}
