/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * ViolationTypes.NightTimeWorkViolation.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class NightTimeWorkViolation : BaseViolation
    {
    }
}
