/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * TachographChartEndDateViolation.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class TachographChartEndDateViolation : BaseViolation
    {
    }
}
