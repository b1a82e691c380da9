/*
 * Converts odometer readings between the business container and the entity. Readings, dates and
 * the vehicle and card ids are copied both ways. The registration number and driver card number
 * exist only on the business side and are derived on load from the VehicleIdentification and
 * DriverCard navigations. After saving and reloading, they are present only if those related rows
 * are loaded.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Extensions
{
    public static class VehicleOdometerValueExtension
    {
        public static VehicleOdometerEntity ConvertToEntity(this VehicleOdometerValue vehicleOdometerValue)
        {
            // A null vehicle identification id is stored as 0, while the card id is passed through
            // as it is.
            var result = new VehicleOdometerEntity
            {
                VehicleOdometerEntityId = vehicleOdometerValue.Id,
                MidnightDate = vehicleOdometerValue.MidnightDate,
                CardInsertionDate = vehicleOdometerValue.CardInsertionDate,
                CardWithdrawalDate = vehicleOdometerValue.CardWithdrawalDate,
                OdometerMidnightValue = vehicleOdometerValue.OdometerMidnightValue,
                OdometerInsertionValue = vehicleOdometerValue.OdometerInsertionValue,
                OdometerWithdrawalValue = vehicleOdometerValue.OdometerWithdrawalValue,
                VehicleIdentificationEntityId = vehicleOdometerValue.VehicleIdentificationId ?? 0,
                DriverCardEntityId = vehicleOdometerValue.DriverCardId
            };

            return result;
        }

        public static VehicleOdometerValue ConvertToBusinessObject(this VehicleOdometerEntity entity)
        {
            var result = new VehicleOdometerValue
            {
                Id = entity.VehicleOdometerEntityId,
                MidnightDate = entity.MidnightDate,
                CardInsertionDate = entity.CardInsertionDate,
                CardWithdrawalDate = entity.CardWithdrawalDate,
                OdometerMidnightValue = entity.OdometerMidnightValue,
                OdometerInsertionValue = entity.OdometerInsertionValue,
                OdometerWithdrawalValue = entity.OdometerWithdrawalValue,
                VehicleIdentificationId = entity.VehicleIdentificationEntityId,
                DriverCardId = entity.DriverCardEntityId
            };

            // Without a loaded VehicleIdentification, the registration number keeps its default
            // value, although VehicleIdentificationId is still set.
            if (entity.VehicleIdentification != null)
            {
                result.VehicleRegistrationNumber = VehicleIdentificationExtension.GetVehicleRegistrationNumber(entity.VehicleIdentification);
            }

            // In the same way, the card number is built only from a loaded DriverCard, using its
            // number and issuing nation code.
            if (entity.DriverCard != null)
            {
                result.DriverCardNumber = new DriverCardNumber(entity.DriverCard.CardNumber, entity.DriverCard.CardIssuingNationCode);
            }

            return result;
        }
    }
}
