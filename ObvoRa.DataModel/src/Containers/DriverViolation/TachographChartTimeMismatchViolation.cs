/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * TachographChartTimeMismatchViolation.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class TachographChartTimeMismatchViolation : BaseViolation
    {
    }
}
