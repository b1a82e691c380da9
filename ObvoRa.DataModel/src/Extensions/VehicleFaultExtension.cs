/*
 * Converts vehicle faults between business objects and entities. Saving copies the ids, the times
 * and the Value of the card number. Loading sets the vehicle link through
 * SetRelatedVehicleIdentification, using a registration number taken from the entity's
 * VehicleIdentification. It sets the driver link, card number and Driver only when the DriverCard
 * navigation is loaded.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Extensions
{
    public static class VehicleFaultExtension
    {
        public static VehicleFaultEntity ConvertToEntity(this VehicleFault vehicleFault)
        {
            // A null DriverCardNumber stores a null number, and no driver or registration number
            // is written, only the ids.
            return new VehicleFaultEntity
            {
                VehicleFaultEntityId = vehicleFault.Id,
                Type = vehicleFault.Type,
                BeginTime = vehicleFault.BeginTime,
                EndTime = vehicleFault.EndTime,
                DriverCardEntityId = vehicleFault.DriverCardId,
                VehicleIdentificationEntityId = vehicleFault.VehicleIdentificationId,
                DriverCardNumber = vehicleFault.DriverCardNumber?.Value
            };
        }

        public static VehicleFault ConvertToBusinessObject(this VehicleFaultEntity entity)
        {
            var result = new VehicleFault
            {
                Id = entity.VehicleFaultEntityId,
                Type = entity.Type,
                BeginTime = entity.BeginTime,
                EndTime = entity.EndTime,
            };

            var vehicleRegistrationNumber = VehicleIdentificationExtension.GetVehicleRegistrationNumber(entity.VehicleIdentification);
            int vehicleIdentificationId = entity.VehicleIdentificationEntityId;
            result.SetRelatedVehicleIdentification(vehicleRegistrationNumber, vehicleIdentificationId);
            
            if(entity.DriverCard != null)
            {
                var driverCardNumber = new DriverCardNumber(entity.DriverCard.CardNumber, entity.DriverCard.CardIssuingNationCode);
                // A missing card id is passed to SetRelatedDriver as 0.
                int driverCardId = entity.DriverCardEntityId ?? 0;
                result.SetRelatedDriver(driverCardNumber, driverCardId);
                result.Driver = entity.DriverCard.Driver.ConvertToBusinessObject();
            }

            return result;
        }

    }
}
