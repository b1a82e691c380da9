/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * TachographChartStartDateViolation.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class TachographChartStartDateViolation : BaseViolation
    {
    }
}
