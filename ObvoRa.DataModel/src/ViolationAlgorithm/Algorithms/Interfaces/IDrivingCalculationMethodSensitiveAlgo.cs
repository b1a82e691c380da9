/*
 * Marks an algorithm whose driving calculation method can be read and replaced.
 */
using ObvoRa.DataModel.Containers.DriverActivity.CalculationMethods;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces
{
    public interface IDrivingCalculationMethodSensitiveAlgo
    {
        IDrivingCalculationMethod DrivingCalculationMethod { get; set; }
    }
}
