using System.Collections.Generic;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.CardReading;
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Models.CardReading.Interfaces
{
    /// <summary>
    /// Saves vehicles; a vehicle must be saved before the drivers that refer to it.
    /// </summary>
    public interface IVehicleSaver : IObjectSaver<VehicleLarge, Vehicle>
    {
        IDriverSaver DriverSaver { get; set; }
        ICardFileLoadModel<VehicleCardFile> VehicleCardFileLoadModel { get; set; }

        /// <summary>
        /// Adds active vehicles not yet stored, within the caller's unit of work.
        /// </summary>
        ICollection<Vehicle> AddObjectsToStorageIfNotExist(ICollection<Vehicle> toAddObjects, IUnitOfWork unitOfWork);
        
        /// <summary>
        /// Vehicles are in VehicleCardFile events with unknown drivers - special save called before driver only to suppor association
        /// </summary>
        void SaveToStorageBeforeDriversProcessing(IObjectsLoadModel<VehicleLarge, Vehicle> objectsLoadModel,
            System.Action<SavingInfo> percentageAction);
    }
}
