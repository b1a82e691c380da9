/*
 * Copies a device configuration field for field between its data-access entity and its business
 * object, with the same six values in each direction. Unlike the dictionary conversions, neither
 * direction sets IsNotifying, so the new object keeps whatever notification state it starts with.
 */
using ObvoRa.DataModel.Containers.Configuration;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Extensions
{
    public static class DeviceConfigurationExtension
    {
        public static DeviceConfigurationEntity ConvertToEntity(this DeviceConfiguration deviceConfiguration)
        {
            return new DeviceConfigurationEntity
            {
                DeviceConfigurationEntityId = deviceConfiguration.Id,
                DeviceName = deviceConfiguration.DeviceName,
                Directory = deviceConfiguration.Directory,
                IsSystemDevice = deviceConfiguration.IsSystemDevice,
                IsSelected = deviceConfiguration.IsSelected,
                Order = deviceConfiguration.Order
            };
        }

        public static DeviceConfiguration ConvertToBusinessObject(this DeviceConfigurationEntity deviceConfigurationEntity)
        {
            return new DeviceConfiguration
            {
                Id = deviceConfigurationEntity.DeviceConfigurationEntityId,
                DeviceName = deviceConfigurationEntity.DeviceName,
                Directory = deviceConfigurationEntity.Directory,
                IsSystemDevice = deviceConfigurationEntity.IsSystemDevice,
                IsSelected = deviceConfigurationEntity.IsSelected,
                Order = deviceConfigurationEntity.Order
            };
        }
    }
}
