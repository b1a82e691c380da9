/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * TachographChartDayExceededViolation.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class TachographChartDayExceededViolation : BaseViolation
    {
    }
}
