/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * ExtendedWeekWorkTimeExceededViolation.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class ExtendedWeekWorkTimeExceededViolation : BaseViolation
    {
        
    }
}
