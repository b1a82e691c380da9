/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * ViolationTypes.TachographChartDirtyChart.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class TachographChartDirtyChart : BaseViolation
    {
    }
}
