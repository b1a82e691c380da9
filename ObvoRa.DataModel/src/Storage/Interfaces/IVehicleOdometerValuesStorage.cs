/*
 * Loads vehicle odometer values for drivers over a period; the midnight flag has no default, so
 * each caller must choose it.
 */
using System;
using System.Collections.Generic;

using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;

namespace ObvoRa.DataModel.Storage.Interfaces
{
    public interface IVehicleOdometerValuesStorage
    {
        List<VehicleOdometerValue> LoadOdometerValues(List<Driver> drivers, DateTime dateFrom, DateTime dateTo, bool midnight);
    }
}
