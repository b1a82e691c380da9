/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * TachographChartActivitiesPeriodViolation.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class TachographChartActivitiesPeriodViolation : BaseViolation
    {
    }
}
