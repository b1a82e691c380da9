/*
 * Loads vehicle faults for a period by a vehicle list or a driver list; a null list argument
 * matches both overloads and needs a cast.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using System;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Storage.Interfaces
{
    public interface IVehicleFaultStorage
    {
        List<VehicleFault> LoadFaults(List<Vehicle> vehicles, DateTime dateFrom, DateTime dateTo);

        List<VehicleFault> LoadFaults(List<Driver> drivers, DateTime dateFrom, DateTime dateTo);
    }
}
