/*
 * Driver load model that also references the vehicle load model, the counterpart of
 * IVehicleLoadModel.
 */
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Models.CardReading.Interfaces
{
    public interface IDriverLoadModel : IObjectsLoadModel<DriverLarge, Driver>
    {
        IVehicleLoadModel VehicleLoadModel { get; set; }
    }
}
