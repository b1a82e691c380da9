/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * TachographChartNameOrSurnameViolation.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class TachographChartNameOrSurnameViolation : BaseViolation
    {
    }
}
