/*
 * Counts an activity as driving whenever its type is Driving, without looking at the
 * OutOfScopeDriving flag.
 */
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using System;

namespace ObvoRa.DataModel.Containers.DriverActivity.CalculationMethods
{
    public class StandardDrivingCalculationMethod : IDrivingCalculationMethod
    {
        public bool IsDriving(DriverActivity driverActivity)
        {
            return driverActivity.Type == DriverActivity.ActivityTypes.Driving;
        }
    }
}
