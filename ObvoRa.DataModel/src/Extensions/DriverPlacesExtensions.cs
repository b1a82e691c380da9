/*
 * Moves a driver place to and from the entity that records user edits. The place id becomes the
 * entity key and the entry type is stored as its integer value.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Extensions
{
    public static class DriverPlacesExtensions
    {
        public static UserModifiedDriverPlaceEntity ConvertToUserModifiedEntity(this DriverPlace driverPlace)
        {
            return new UserModifiedDriverPlaceEntity
            {
                UserModifiedDriverPlaceEntityId = driverPlace.PlaceId,
                StartTime = driverPlace.StartTime,
                EndTime = driverPlace.EndTime,
                EntryType = (int)driverPlace.EntryType,
                NationCode = driverPlace.NationCode,
                IsModifiedByUser = true
            };
        }

        /// <summary>
        /// IsModifiedByUser is forced true in both directions, and Modified is only read back,
        /// never written. Casting the stored integer back to PlaceEntryType does not check that the
        /// value is a defined member.
        /// </summary>
        public static DriverPlace ConvertToBusinessObject(this UserModifiedDriverPlaceEntity entity)
        {
            return new DriverPlace
            {
                PlaceId = entity.UserModifiedDriverPlaceEntityId,
                StartTime = entity.StartTime,
                EndTime = entity.EndTime,
                EntryType = (DriverPlace.PlaceEntryType)entity.EntryType,
                NationCode = entity.NationCode,
                IsModifiedByUser = true,
                Modified = entity.Modified
            };
        }
    }
}
