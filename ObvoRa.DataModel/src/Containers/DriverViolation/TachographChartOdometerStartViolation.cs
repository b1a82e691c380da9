/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * TachographChartOdometerStartViolation.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class TachographChartOdometerStartViolation : BaseViolation
    {
    }
}
