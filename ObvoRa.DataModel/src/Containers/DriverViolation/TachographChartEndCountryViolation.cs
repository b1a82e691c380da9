/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * TachographChartEndCountryViolation.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class TachographChartEndCountryViolation : BaseViolation
    {
    }
}
