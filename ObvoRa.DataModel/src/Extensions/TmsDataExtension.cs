/*
 * Converts TMS route records between TmsData and TmsDataEntity. Writing stores only the ids of the
 * vehicle and the two drivers as foreign keys, with Type as an int. Reading rebuilds the vehicle
 * and driver objects from the entity's navigation properties through their own converters.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Tms;

namespace ObvoRa.DataModel.Extensions
{
    public static class TmsDataExtension
    {
        public static TmsDataEntity ConvertToEntity(this TmsData tmsData)
        {
            // A missing Vehicle, Driver or Driver2 gives a null foreign key; when one is present,
            // its VehicleId or DriverId is unwrapped with .Value.
            TmsDataEntity entity = new TmsDataEntity()
            {
                TmsDataEntityId = tmsData.Id,
                IdentifierDate = tmsData.IdentifierDate,
                LoadingDate = tmsData.LoadingDate,
                UnloadingDate = tmsData.UnloadingDate,
                Identifier = tmsData.Identifier,
                LoadingCountry = tmsData.LoadingCountry,
                UnloadingCountry = tmsData.UnloadingCountry,
                Percentage = tmsData.Percentage,
                Completed = tmsData.Completed,
                Type = (int)tmsData.Type,
                VehicleEntityId = tmsData.Vehicle?.VehicleId.Value,
                DriverEntityId = tmsData.Driver?.DriverId.Value,
                Driver2EntityId = tmsData.Driver2?.DriverId.Value
            };
            return entity;
        }

        public static TmsData ConvertToBusinessObject(this TmsDataEntity entity)
        {
            // Vehicle, Driver and Driver2 are filled only from loaded navigation properties; if
            // those were not loaded they stay null, even when the entity holds their foreign keys.
            // The stored Type int is cast back to TmsRouteType.
            return new TmsData()
            {
                Id = entity.TmsDataEntityId,
                IdentifierDate = entity.IdentifierDate,
                LoadingDate = entity.LoadingDate,
                UnloadingDate = entity.UnloadingDate,
                Identifier = entity.Identifier,
                LoadingCountry = entity.LoadingCountry,
                UnloadingCountry = entity.UnloadingCountry,
                Percentage = entity.Percentage,
                Completed = entity.Completed,
                Type = (TmsRouteType)entity.Type,
                Vehicle = entity.Vehicle != null ? entity.Vehicle.ConvertToBusinessObject() : null,
                Driver = entity.Driver != null ? entity.Driver.ConvertToBusinessObject() : null,
                Driver2 = entity.Driver2 != null ? entity.Driver2.ConvertToBusinessObject() : null
            };
        }
    }
}
