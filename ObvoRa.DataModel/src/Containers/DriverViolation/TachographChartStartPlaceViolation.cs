/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * TachographChartStartPlaceViolation.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class TachographChartStartPlaceViolation : BaseViolation
    {
    }
}
