/*
 * Loads odometer values for a date range by a list of vehicles, a list of drivers or a single
 * driver.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using System;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Models.OdometerValues
{
    public interface IOdometerValuesModel
    {
        /// <summary>
        /// A null first argument matches more than one of these overloads and will not compile
        /// unless it is cast to a type.
        /// </summary>
        List<OdometerValue> GetOdomerterValues(List<Vehicle> vehicles, DateTime startDate, DateTime endDate);

        List<OdometerValue> GetOdomerterValues(List<Driver> drivers, DateTime startDate, DateTime endDate);

        List<OdometerValue> GetOdomerterValues(Driver driver, DateTime startDate, DateTime endDate);
    }
}
