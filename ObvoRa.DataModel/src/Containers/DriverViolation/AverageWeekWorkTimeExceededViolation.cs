/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * AverageWeekWorkTimeExceededViolation.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class AverageWeekWorkTimeExceededViolation: BaseViolation
    {
        
    }
}
