/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * ViolationTypes.TachographChartSwitchViolation.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class TachographChartSwitchViolation : BaseViolation
    {
    }
}
