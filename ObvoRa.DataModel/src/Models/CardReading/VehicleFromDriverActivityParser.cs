/*
 * Builds vehicle records from the vehicles a driver has used. It first reduces the driver's usage
 * entries to one per registration number, keeping the entry with the highest end odometer. It then
 * lazily turns each kept entry into a vehicle with one identification, counter state and counter
 * date. Entries with no registration number are dropped.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Models.CardReading
{
    public static class VehicleFromDriverActivityParser
    {
        public static IEnumerable<Vehicle> GetActivityRelatedVehicles(this DriverLarge driver)
        {
            // Evaluated only when the caller starts enumerating, since this method is an iterator.
            var vehiclesRegNos = GetMaxOdometerVehicleUsed(driver.VehiclesUsed);
            foreach (var item in vehiclesRegNos)
            {
                yield return new Vehicle
                {
                    VehicleIdentifications = new System.Collections.ObjectModel.ObservableCollection<VehicleIdentification>()
                    {
                        new VehicleIdentification
                         {
                             // The dictionary key supplies the registration number, while the
                             // nation code comes from the kept entry.
                             RegistrationNumber = item.Key,
                             RegistrationCountryCode = item.Value.RegistrationNationCode
                         }
                    },
                    CounterState = item.Value.OdometerEnd,
                    CounterStateDate = item.Value.EndTime
                };
                
            }
        }

        /// <summary>
        /// Returns an empty dictionary for a null input rather than throwing.
        /// </summary>
        private static Dictionary<VehicleRegistrationNumber, VehiclesUsed> GetMaxOdometerVehicleUsed(IEnumerable<VehiclesUsed> vehiclesUsedColl)
        {
            var result = new Dictionary<VehicleRegistrationNumber, VehiclesUsed>();

            if (vehiclesUsedColl==null)
                return result;

            foreach (var item in vehiclesUsedColl)
            {
                var vehicleRegNo = item.VehicleRegistrationNumber;
                if (vehicleRegNo == null)
                    continue;

                // The first entry for a registration is always kept. A later entry replaces it
                // only when its end odometer is larger and below 0xFFFFFF. For example, entries
                // ending at 500 then 800 keep 800, while 800 then 500 keep 800.
                if (!result.ContainsKey(vehicleRegNo))
                    result.Add(vehicleRegNo, item);
                else if (result[vehicleRegNo].OdometerEnd < item.OdometerEnd &&
                    item.OdometerEnd < 0xFFFFFF )
                    result[vehicleRegNo] = item;
            }

            return result;
        }
    }
}
