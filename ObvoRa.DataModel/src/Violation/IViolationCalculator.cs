/*
 * Computes a violation calculation for one driver.
 */
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Violation
{
    public interface IViolationCalculator
    {
        ViolationCalculation Calculate(Driver driver);
    }
}
