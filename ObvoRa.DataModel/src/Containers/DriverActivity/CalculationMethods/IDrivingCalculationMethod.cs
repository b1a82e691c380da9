/*
 * Strategy deciding whether a single driver activity counts as driving.
 */
namespace ObvoRa.DataModel.Containers.DriverActivity.CalculationMethods
{
    public interface IDrivingCalculationMethod
    {
        bool IsDriving(DriverActivity driverActivity);
    }
}
