/*
 * Vehicle load model that references the driver load model, the counterpart of IDriverLoadModel.
 */
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Models.CardReading.Interfaces
{
	public interface IVehicleLoadModel : IObjectsLoadModel<VehicleLarge, Vehicle>
	{
		IDriverLoadModel DriverLoadModel { get; set; }
	}
}
