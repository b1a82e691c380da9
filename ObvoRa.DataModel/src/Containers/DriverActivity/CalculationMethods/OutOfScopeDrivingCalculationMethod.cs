/*
 * Counts an activity as driving only when its type is Driving and its OutOfScopeDriving flag is
 * false, so out-of-scope driving is left out.
 */
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using System;

namespace ObvoRa.DataModel.Containers.DriverActivity.CalculationMethods
{
    public class OutOfScopeDrivingCalculationMethod : IDrivingCalculationMethod
    {
        public bool IsDriving(DriverActivity driverActivity)
        {
            return driverActivity.Type == DriverActivity.ActivityTypes.Driving && driverActivity.OutOfScopeDriving ==
                false;

        }
    }
}
