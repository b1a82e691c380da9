/*
 * Converts vehicle events between model and entity. Writing stores only key values and the card
 * number string; reading rebuilds the vehicle and driver links through
 * SetRelatedVehicleIdentification and SetRelatedDriver, so the entity's VehicleIdentification
 * navigation, and DriverCard with its Driver when a card is linked, must be loaded.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Extensions
{
    public static class VehicleEventExtension
    {
        public static VehicleEventEntity ConvertToEntity(this VehicleEvent vehicleEvent)
        {
            // An event with no DriverCardNumber stores a null card number.
            return new VehicleEventEntity
            {
                VehicleEventEntityId = vehicleEvent.Id,
                Type = vehicleEvent.Type,
                BeginTime = vehicleEvent.BeginTime,
                EndTime = vehicleEvent.EndTime,
                DriverCardEntityId = vehicleEvent.DriverCardId,
                VehicleIdentificationEntityId = vehicleEvent.VehicleIdentificationId,
                DriverCardNumber = vehicleEvent.DriverCardNumber?.Value,
                SimilarEvents = vehicleEvent.SimilarEvents,
                AverageSpeed = vehicleEvent.AverageSpeed,
                MaxSpeed = vehicleEvent.MaxSpeed
            };
        }
        
        public static VehicleEvent ConvertToBusinessObject(this VehicleEventEntity entity)
        {
            var result = new VehicleEvent
            {
                Id = entity.VehicleEventEntityId,
                Type = entity.Type,
                BeginTime = entity.BeginTime,
                EndTime = entity.EndTime,
                SimilarEvents = entity.SimilarEvents,
                AverageSpeed = entity.AverageSpeed,
                MaxSpeed = entity.MaxSpeed

            };
            // VehicleIdentification is dereferenced without a check, so a null navigation throws
            // here.
            result.SetRelatedVehicleIdentification(entity.VehicleIdentification.GetVehicleRegistrationNumber(), entity.VehicleIdentificationEntityId);

            if (entity.DriverCard != null)
            {
                var driverCardNumber = new DriverCardNumber(entity.DriverCard.CardNumber, entity.DriverCard.CardIssuingNationCode);
                // The card number is rebuilt from the card's number and issuing nation; a null
                // DriverCardEntityId is passed as 0.
                result.SetRelatedDriver(driverCardNumber, entity.DriverCardEntityId ?? 0);
                result.Driver = entity.DriverCard.Driver.ConvertToBusinessObject();
            }
            return result;
        }
    }
}
