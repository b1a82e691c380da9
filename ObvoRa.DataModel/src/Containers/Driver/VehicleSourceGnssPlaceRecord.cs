/*
 * GNSS place record that also names the vehicle it came from. The registration number and the
 * identification id have private setters and can only be set together through
 * SetRelatedVehicleIdentification.
 */
namespace ObvoRa.DataModel.Containers.Driver
{
	using ObvoRa.DataModel.Containers.Vehicle;
	using ObvoRa.DataModel.Interfaces;

	public class VehicleSourceGnssPlaceRecord : DriverGnssPlaceRecord, IRelatedVehicleIdentification
	{
		public VehicleRegistrationNumber VehicleRegistrationNumber { get; private set; }

		public int VehicleIdentificationId { get; private set; }

		public void SetRelatedVehicleIdentification(VehicleRegistrationNumber vehicleRegistrationNumber, int vehicleIdentificationId)
		{
			VehicleRegistrationNumber = vehicleRegistrationNumber;
			VehicleIdentificationId = vehicleIdentificationId;
		}
	}
}
