/*
 * Pairs a vehicle with its speed records; VehicleSpeedLoader fills it with the vehicle read from a
 * card and records already ordered by Minute.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Models.CardReading
{
    public class VehicleSpeedInformation
    {
        public Vehicle Vehicle { get; set; }

        public List<SpeedInformation> SpeedInformation { get; set; }

        public VehicleSpeedInformation(Vehicle vehicle, List<SpeedInformation> speedInformation)
        {
            Vehicle = vehicle;
            SpeedInformation = speedInformation;
        }
    }
}
