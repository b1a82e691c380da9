/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * TachographChartMultipleChartsUsed.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class TachographChartMultipleChartsUsed : BaseViolation
    {
    }
}
