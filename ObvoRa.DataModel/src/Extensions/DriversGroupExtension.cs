/*
 * Converts a drivers group between its business object and its database entity. Converting to the
 * entity creates one link row per driver that carries the group id. Converting back reads each
 * link's Driver navigation and converts it through that type's own extension.
 */
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Extensions
{
    public static class DriversGroupExtension
    {
        public static DriversGroupEntity ConvertToEntity(this DriversGroup driversGroup)
        {
                        // Each link stores the driver id cast to int together with the group id.
                        // Drivers must not be null, or Select throws.
                        return new DriversGroupEntity
                        {
                            DriversGroupEntityId = driversGroup.GroupId,
                            Description = driversGroup.Description,
                            Name = driversGroup.Name,
                            DriverGroups = driversGroup.Drivers.Select(driver => new DriversGroupEntityDriverEntity
                            {
                                DriverEntityId = (int)driver.DriverId,
                                DriversGroupEntityId = driversGroup.GroupId
                            }).ToList()
                        };
        }

        public static DriversGroup ConvertToBusinessObject(this DriversGroupEntity driversGroupEntity)
        {
            // DriverGroups must be loaded, and every link's Driver must be present, because each
            // one is converted and a null collection or driver makes the conversion fail.
            return new DriversGroup
            {
                GroupId = driversGroupEntity.DriversGroupEntityId,
                Name = driversGroupEntity.Name,
                Description = driversGroupEntity.Description,
                Drivers = driversGroupEntity.DriverGroups.Select(driverGroups => driverGroups.Driver.ConvertToBusinessObject()).ToList()
            };
        }
    }
}
