/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * TachographChartStartCountryViolation.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class TachographChartStartCountryViolation : BaseViolation
    {
    }
}
