/*
 * Converts vehicle locks between model and entity; the vehicle is stored by
 * VehicleIdentificationId and, on reading, relinked from the loaded VehicleIdentification
 * navigation.
 */
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Extensions
{
    public static class VehicleLockExtension
    {
        public static VehicleLockEntity ConvertToEntity(this VehicleLock model)
        {
            return new VehicleLockEntity
            {
                VehicleLockEntityId = model.Id,
                LockBeginTime = model.LockBeginTime,
                LockEndTime = model.LockEndTime,
                LockingCardNumber = model.LockingCardNumber,
                LockingCompany = model.LockingCompany,
                VehicleIdentificationEntityId = model.VehicleIdentificationId
            };
        }

        public static VehicleLock ConvertToBusinessObject(this VehicleLockEntity entity)
        {
            var result = new VehicleLock
            {
                Id = entity.VehicleLockEntityId,
                LockBeginTime = entity.LockBeginTime,
                LockEndTime = entity.LockEndTime,
                LockingCardNumber = entity.LockingCardNumber,
                LockingCompany = entity.LockingCompany
            };
            // Requires entity.VehicleIdentification to be loaded, since its registration number is
            // read without a null check; the model's vehicle link is set through
            // SetRelatedVehicleIdentification rather than the initializer.
            result.SetRelatedVehicleIdentification(entity.VehicleIdentification.GetVehicleRegistrationNumber(), entity.VehicleIdentificationEntityId);
            return result;
        }
    }
}
