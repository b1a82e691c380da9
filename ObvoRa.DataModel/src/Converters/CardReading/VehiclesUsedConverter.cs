/*
 * Converts card vehicle records into VehiclesUsed periods. It skips records that are not valid or
 * whose first use comes after their last use. It copies the times, the odometer readings and the
 * decoded registration. The result is sorted by first use and then by last use.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using VehicleRegistrationNumber = ObvoRa.DataModel.Containers.Vehicle.VehicleRegistrationNumber;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Converters.CardReading
{
    public static class VehiclesUsedConverter
    {
        public static List<VehiclesUsed> ToVehiclesUsed(this CardVehicleRecordList cardVehicleRecordList)
        {
            var vehicles = new List<VehiclesUsed>();
            // Only the dictionary values are used; their order does not matter, because the list
            // is sorted at the end.
            foreach (var vehicle in (Dictionary<int, CardVehicleRecord>)cardVehicleRecordList)
            {
                if (!vehicle.Value.IsValid)
                    continue;

                // begin after end, invalid
                if (vehicle.Value.vehicleFirstUse.RawDate > vehicle.Value.vehicleLastUse.RawDate)
                    continue;

                // Both odometer readings are cast to int; the registration number is built from
                // the decoded registration text.
                var vehicledto = new VehiclesUsed
                {
                    StartTime = vehicle.Value.vehicleFirstUse.RawDate,
                    EndTime = vehicle.Value.vehicleLastUse.RawDate,
                    OdometerBegin = (int)vehicle.Value.vehicleOdometerBegin.Value,
                    OdometerEnd = (int)vehicle.Value.vehicleOdometerEnd.Value,
                    VehicleRegistrationNumber = new VehicleRegistrationNumber(vehicle.Value.vehicleRegistration.vehicleRegistrationNumber.Decoded),
                    RegistrationNationCode = vehicle.Value.vehicleRegistration.vehicleRegistrationNation.NationCode,
                };
                vehicles.Add(vehicledto);
            }

            // Records with the same first use are ordered by last use, earliest first.
            return vehicles.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();
        }

    }
}
