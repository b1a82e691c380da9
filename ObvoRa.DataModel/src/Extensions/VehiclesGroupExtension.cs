/*
 * Converts vehicle groups between the business object and the entity. Membership is stored as one
 * join row per vehicle, pairing the vehicle id with the group id. Reading a group back walks those
 * join rows and converts each row's Vehicle navigation, so the join rows and their vehicles must
 * be loaded.
 */
using System.Linq;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Extensions
{
    /// <summary>Defines the <see cref="VehiclesGroupExtension" /> class.</summary>
    public static class VehiclesGroupExtension
    {
        /// <summary>Converts to entity.</summary>
        /// <param name="vehiclesGroup">vehiclesGroup.</param>
        /// <returns></returns>
        public static VehiclesGroupEntity ConvertToEntity(this Containers.Vehicle.VehiclesGroup vehiclesGroup)
        {
            // Vehicles must not be null. Each VehicleId is cast to int. Every join row takes the
            // group's GroupId, so a new group's rows hold the same unsaved id as the group itself,
            // and a vehicle listed twice gives two identical rows.
            return new VehiclesGroupEntity
            {
                VehiclesGroupEntityId = vehiclesGroup.GroupId,
                Description = vehiclesGroup.Description,
                Name = vehiclesGroup.Name,
                VehicleGroups = vehiclesGroup.Vehicles.Select(vehicle => new VehiclesGroupEntityVehicleEntity
                {
                    VehicleEntityId = (int) vehicle.VehicleId,
                    VehiclesGroupEntityId = vehiclesGroup.GroupId
                }).ToList()
            };
        }

        /// <summary>Converts to business object.</summary>
        /// <param name="vehiclesGroupEntity">vehiclesGroupEntity.</param>
        /// <returns></returns>
        public static Containers.Vehicle.VehiclesGroup ConvertToBusinessObject(this VehiclesGroupEntity vehiclesGroupEntity) =>
            new Containers.Vehicle.VehiclesGroup
            {
                GroupId = vehiclesGroupEntity.VehiclesGroupEntityId,
                Name = vehiclesGroupEntity.Name,
                Description = vehiclesGroupEntity.Description,
                Vehicles = vehiclesGroupEntity.VehicleGroups.Select(vehicleGroups => vehicleGroups.Vehicle.ConvertToBusinessObject()).ToList()
            };
    }
}
