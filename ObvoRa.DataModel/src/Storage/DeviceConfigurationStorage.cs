/*
 * Converts DeviceConfiguration business objects to entities and back, and hands them to the
 * DeviceConfigurations repository of the injected unit of work to add, update, delete by id and
 * list them.
 */
namespace ObvoRa.DataModel.Storage
{
    using System.Collections.Generic;
    using System.Linq;
    using DataAccess;
    using Extensions;
    using ObvoRa.DataModel.Containers.Configuration;

    public class DeviceConfigurationStorage 
    {
        private readonly IUnitOfWork _unitOfWork;


        #region Constructors



        /// <summary>
        /// There is no null check, so a null unit of work surfaces only on the first storage call.
        /// </summary>
        public DeviceConfigurationStorage(IUnitOfWork unitOfWork)
        {
            this._unitOfWork = unitOfWork;
        }



        #endregion



        #region Public methods

        public void SaveDeviceConfiguration(DeviceConfiguration deviceConfiguration)
        {
            // Null input is ignored silently.
            if(null == deviceConfiguration)
            {
                return;
            }

            var deviceConfigurationEntity = deviceConfiguration.ConvertToEntity();
            // Configurations saved through this method are always marked as non-system devices.
            deviceConfigurationEntity.IsSystemDevice = false;

            this._unitOfWork.DeviceConfigurations.Add(deviceConfigurationEntity);
        }


        public void UpdateDeviceConfiguration(DeviceConfiguration deviceConfiguration)
        {
            if(null == deviceConfiguration)
            {
                return;
            }

            // Unlike SaveDeviceConfiguration, IsSystemDevice is left as ConvertToEntity sets it.
            var deviceConfigurationEntity = deviceConfiguration.ConvertToEntity();

            this._unitOfWork.DeviceConfigurations.Update(deviceConfigurationEntity);
        }


        public void RemoveDeviceConfiguration(int deviceConfigurationId)
        {
            this._unitOfWork.DeviceConfigurations.DeleteByExpression(d => d.DeviceConfigurationEntityId == deviceConfigurationId);
        }


        public List<DeviceConfiguration> GetDeviceConfigurations()
        {
            // ToList loads every entity before the Select, so the conversion runs in memory.
            return this._unitOfWork.DeviceConfigurations.GetAll().ToList().Select(d => d.ConvertToBusinessObject()).ToList();
        }

        #endregion
    }
}
