/*
 * Maps GNSS position records between business objects and database entities in both directions,
 * with one pair of converters for vehicle-sourced records and one for driver-sourced records.
 * Writing copies the id, timestamp, latitude, longitude and odometer value into flat entity
 * columns, together with the foreign keys. Reading rebuilds a GnssPlaceRecord from the stored
 * coordinates and timestamp and uses that single timestamp as both StartTime and EndTime. It then
 * attaches the vehicle and driver through SetRelatedVehicleIdentification and SetRelatedDriver.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Extensions
{
    public static class GnssPlaceRecordExtension
    { 
        public static VehicleGnssPlaceRecordEntity ConvertToEntity(this VehicleSourceGnssPlaceRecord gnssRecord)
        {
            // A card id of 0 or below means no driver and is stored as a null foreign key, so 0
            // becomes null and 57 stays 57.
            int? driverCardId = gnssRecord.DriverCardId > 0 ? gnssRecord.DriverCardId : (int?) null;
            return new VehicleGnssPlaceRecordEntity()
            {
                VehicleGnssPlaceRecordEntityId = gnssRecord.GnssPlaceRecordId,
                DriverCardEntityId = driverCardId,
                VehicleIdentificationEntityId = gnssRecord.VehicleIdentificationId,
                GnssTimeStamp = gnssRecord.GnssPlace.TimeStamp,
                GnssLatitude = gnssRecord.GnssPlace.Latitude,
                GnssLongitude = gnssRecord.GnssPlace.Longitude,
                OdometerValue = gnssRecord.OdometerValue
            };
        }  
        public static VehicleSourceGnssPlaceRecord ConvertToBusinessObject(this VehicleGnssPlaceRecordEntity entity)
        {
            VehicleSourceGnssPlaceRecord record = new VehicleSourceGnssPlaceRecord()
            {
                StartTime = entity.GnssTimeStamp,
                EndTime = entity.GnssTimeStamp,
                GnssPlaceRecordId = entity.VehicleGnssPlaceRecordEntityId,                
                GnssPlace = new GnssPlaceRecord(entity.GnssLatitude, entity.GnssLongitude, entity.GnssTimeStamp),
                OdometerValue = entity.OdometerValue
            };
            // The registration number comes from the VehicleIdentification navigation, so that
            // navigation has to be loaded with the entity; the id comes from the foreign-key
            // column.
            record.SetRelatedVehicleIdentification(entity.VehicleIdentification.GetVehicleRegistrationNumber(), entity.VehicleIdentificationEntityId);

            
            if (entity.DriverCard != null)
            {
                // A null foreign key falls back to 0, matching the rule in ConvertToEntity that
                // treats 0 as no card.
                record.SetRelatedDriver(new DriverCardNumber(entity.DriverCard.CardNumber, entity.DriverCard.CardIssuingNationCode),
                    entity.DriverCardEntityId.HasValue ? entity.DriverCardEntityId.Value : 0);
            }
            return record;
        }

        /// <summary>
        /// Unlike the vehicle converter, this one copies DriverCardId as is, with no zero-to-null
        /// mapping.
        /// </summary>
        public static DriverGnssPlaceRecordEntity ConvertToEntity(this DriverGnssPlaceRecord gnssRecord)
        {
            return new DriverGnssPlaceRecordEntity()
            {
                DriverGnssPlaceRecordEntityId = gnssRecord.GnssPlaceRecordId,
                DriverCardEntityId = gnssRecord.DriverCardId,
                GnssTimeStamp = gnssRecord.GnssPlace.TimeStamp,
                GnssLatitude = gnssRecord.GnssPlace.Latitude,
                GnssLongitude = gnssRecord.GnssPlace.Longitude,
                OdometerValue = gnssRecord.OdometerValue
            };
        }
        public static DriverGnssPlaceRecord ConvertToBusinessObject(this DriverGnssPlaceRecordEntity entity)
        {
            VehicleSourceGnssPlaceRecord record = new VehicleSourceGnssPlaceRecord()
            {
                StartTime = entity.GnssTimeStamp,
                EndTime = entity.GnssTimeStamp,
                GnssPlaceRecordId = entity.DriverGnssPlaceRecordEntityId,
                GnssPlace = new GnssPlaceRecord(entity.GnssLatitude, entity.GnssLongitude, entity.GnssTimeStamp),
                OdometerValue = entity.OdometerValue,
            };
            // The DriverCard navigation supplies the card number and nation code here, so it must
            // be loaded before this converter is called.
            record.SetRelatedDriver(new DriverCardNumber(entity.DriverCard.CardNumber, entity.DriverCard.CardIssuingNationCode), entity.DriverCardEntityId);

            return record;
        }
    }
}
