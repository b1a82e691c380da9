/*
 * Driver saver that is cross-linked with the vehicle saver and also holds the load model for
 * driver card files.
 */
using ObvoRa.DataModel.Containers.CardReading;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Models.CardReading.Interfaces
{
    public interface IDriverSaver: IObjectSaver<DriverLarge, Driver>
    {
        IVehicleSaver VehicleSaver { get; set; }
        ICardFileLoadModel<DriverCardFile> DriverCardFileLoadModel { get; set; }
    }
}
