/*
 * Derives from DailyWorkingTimeWithoutBreakViolation, so ViolationTypeHelper must test it before
 * its base.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class DailyWorkingTimeWithTooShortBreak : DailyWorkingTimeWithoutBreakViolation
    {
        
    }
}
