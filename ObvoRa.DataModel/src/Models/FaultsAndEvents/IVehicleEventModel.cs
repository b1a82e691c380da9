using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using System;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Models.FaultsAndEvents
{
    /// <summary>
    /// Loads vehicle events for a period, selected either by vehicles or by drivers.
    /// </summary>
    public interface IVehicleEventModel
    {
        /// <summary>
        /// Retrieves vehicle events by specified vehicles and period
        /// </summary>
        /// <param name="vehicles">Vehicles, whose events will be loaded</param>
        /// <param name="dateFrom">Starting point of the period</param>
        /// <param name="dateTo">Ending point of the period</param>
        List<VehicleEvent> LoadEvents(List<Vehicle> vehicles, DateTime dateFrom, DateTime dateTo);

        /// <summary>
        /// Retrieves vehicle events by specified drivers and period
        /// </summary>
        /// <param name="drivers">Drivers, whose events will be loaded</param>
        /// <param name="dateFrom">Starting point of the period</param>
        /// <param name="dateTo">Ending point of the period</param>
        List<VehicleEvent> LoadEvents(List<Driver> drivers, DateTime dateFrom, DateTime dateTo);
    }
}
