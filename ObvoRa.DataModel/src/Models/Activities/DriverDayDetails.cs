/*
 * Holds one driver day's rows, one per vehicle, and hands out the row for a given vehicle,
 * creating it on first request with the day's date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers;
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Models.Activities
{
    public class DriverDayDetails
    {
        public DriverDayDetails()
        {
            VehiclesDetails = new List<VehicleDayDetailsDriverRow>();
        }

        public DateTime DayDate { get; set; }
        public List<VehicleDayDetailsDriverRow> VehiclesDetails { get; private set; }

        public VehicleDayDetailsDriverRow GetDetailsForVehicle(Containers.Vehicle.Vehicle vehicle)
        {
            // While the first row has no registration number, each call overwrites its VehicleId
            // with the requested vehicle and returns it, so no further rows are added.
            if (VehiclesDetails.Count > 0 && VehiclesDetails[0].VehicleRegistrationNumber == null)
            {
                VehiclesDetails[0].VehicleId = (int)vehicle.VehicleId;
                return VehiclesDetails[0];
            }

            var details = VehiclesDetails.FirstOrDefault(x => x.VehicleId == (int)vehicle.VehicleId);
            if (details != null)
                return details;
            details = new VehicleDayDetailsDriverRow { VehicleId = (int)vehicle.VehicleId, DayDate = DayDate };
            VehiclesDetails.Add(details);
            return details;
        }
    }
}
