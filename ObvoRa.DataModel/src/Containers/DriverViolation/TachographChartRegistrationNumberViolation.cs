/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * TachographChartRegistrationNumberViolation.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class TachographChartRegistrationNumberViolation : BaseViolation
    {
    }
}
