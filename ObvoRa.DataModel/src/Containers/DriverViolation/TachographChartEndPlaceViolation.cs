/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * TachographChartEndPlaceViolation.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class TachographChartEndPlaceViolation : BaseViolation
    {
    }
}
