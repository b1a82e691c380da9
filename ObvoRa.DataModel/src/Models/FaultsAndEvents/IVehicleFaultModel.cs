using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using System;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Models.FaultsAndEvents
{
    /// <summary>
    /// Loads vehicle faults for a period, selected either by vehicles or by drivers.
    /// </summary>
    public interface IVehicleFaultModel
    {
        /// <summary>
        /// Retrieves vehicle faults by specified vehicles and period
        /// </summary>
        /// <param name="vehicles">Vehicles, whose faults will be loaded</param>
        /// <param name="dateFrom">Starting point of the period</param>
        /// <param name="dateTo">Ending point of the period</param>
        List<VehicleFault> LoadFaults(List<Vehicle> vehicles, DateTime dateFrom, DateTime dateTo);

        /// <summary>
        /// Retrieves vehicle faults by specified drivers and period
        /// </summary>
        /// <param name="drivers">Drivers, whose faults will be loaded</param>
        /// <param name="dateFrom">Starting point of the period</param>
        /// <param name="dateTo">Ending point of the period</param>
        List<VehicleFault> LoadFaults(List<Driver> drivers, DateTime dateFrom, DateTime dateTo);
    }
}
