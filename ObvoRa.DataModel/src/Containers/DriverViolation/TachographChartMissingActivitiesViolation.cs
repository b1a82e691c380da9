/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * TachographChartMissingActivitiesViolation.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class TachographChartMissingActivitiesViolation : BaseViolation
    {
    }
}
