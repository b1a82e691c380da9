/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * TachographChartNotSupportedChart.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class TachographChartNotSupportedChart : BaseViolation
    {
    }
}
