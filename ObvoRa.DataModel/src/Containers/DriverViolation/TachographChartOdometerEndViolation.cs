/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * TachographChartOdometerEndViolation.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class TachographChartOdometerEndViolation : BaseViolation
    {
    }
}
