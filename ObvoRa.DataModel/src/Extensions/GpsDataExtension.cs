/*
 * Converts GPS records between the business container and the stored entity. Writing to the entity
 * stores only the foreign-key ids of the driver, second driver and vehicle. Reading back builds
 * those objects from the entity's navigation properties instead, so they appear only when the
 * related rows were loaded with the record. The Type enum is stored as its integer value.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Gps;

namespace ObvoRa.DataModel.Extensions
{
    public static class GpsDataExtension
    {
        public static GpsDataEntity ConvertToEntity(this GpsData gpsData)
        {
            // A missing Driver, Driver2 or Vehicle leaves the matching id null because of the
            // null-conditional access.
            var result = new GpsDataEntity
            {
                GpsDataEntityId = gpsData.Id,
                ArriveDate = gpsData.ArriveDate,
                LeaveDate = gpsData.LeaveDate,
                Country = gpsData.Country,
                TargetCountry = gpsData.TargetCountry,
                City = gpsData.City,
                Type = (int)gpsData.Type,
                DriverEntityId = gpsData.Driver?.DriverId.Value,
                Driver2EntityId = gpsData.Driver2?.DriverId.Value,
                VehicleEntityId = gpsData.Vehicle?.VehicleId.Value,
                Distance = gpsData.Distance,
                Verified = gpsData.Verified,
                InProgress = gpsData.InProgress,
                IsMinimalWages = gpsData.IsMinimalWages, 
                IsTransit =  gpsData.IsTransit,
                BorderCrossingCounter = gpsData.BorderCrossingCounter
            };

            return result;
        }

        public static GpsData ConvertToBusinessObject(this GpsDataEntity entity)
        {
            // The entity's id fields are not read here, so a record whose driver or vehicle
            // navigation was not loaded comes back with null there even if its id is set. An
            // integer with no matching GpsDataType member still casts, and gives an unnamed enum
            // value.
            return new GpsData
            {
                Id = entity.GpsDataEntityId,
                ArriveDate = entity.ArriveDate,
                LeaveDate = entity.LeaveDate,
                Country = entity.Country,
                TargetCountry = entity.TargetCountry,
                City = entity.City,
                Type = (GpsDataType)entity.Type,
                Driver = entity.Driver != null ? entity.Driver.ConvertToBusinessObject() : null,
                Driver2 = entity.Driver2 != null ? entity.Driver2.ConvertToBusinessObject() : null,
                Vehicle = entity.Vehicle != null ? entity.Vehicle.ConvertToBusinessObject() : null,
                Distance = entity.Distance,
                Verified = entity.Verified,
                InProgress = entity.InProgress,
                IsMinimalWages = entity.IsMinimalWages,
                IsTransit = entity.IsTransit,
                BorderCrossingCounter = entity.BorderCrossingCounter
            };
        }
    }
}
