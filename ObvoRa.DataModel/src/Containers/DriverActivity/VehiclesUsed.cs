/*
 * Records a vehicle used in a driver-card event period: odometer at begin and end, a distance from
 * a tachograph chart, the registration nation, the vehicle identification, the source and an
 * optional chart id. It reports the VehiclesUsed event type.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Base;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Containers.DriverActivity
{
    public class VehiclesUsed : DriverCardRelatedBaseEvent, IRelatedVehicleIdentification
    {
        public long VehicleUsedId { get; set; }

        public int OdometerBegin { get; set; }

        public int OdometerEnd { get; set; }

        public int DistanceFromTachographChart { get; set; }

        public int RegistrationNationCode { get; set; }

        public VehicleRegistrationNumber VehicleRegistrationNumber { get; set; }

        public int VehicleIdentificationId { get; set; }

        public VehiclesUsedSource Source { get; set; }

        public long? DriverTachographChartId { get; set; }

        /// <summary>
        /// Unlike the other vehicle-source types, both fields here also have public setters, so
        /// this method is one of two ways to set them.
        /// </summary>
        public void SetRelatedVehicleIdentification(VehicleRegistrationNumber vehicleRegistrationNumber,
            int vehicleIdentificationId)
        {
            VehicleRegistrationNumber = vehicleRegistrationNumber;
            VehicleIdentificationId = vehicleIdentificationId;
        }
        
        public override EventType EventType
        {
            get { return EventType.VehiclesUsed; }
        }
    }
}
