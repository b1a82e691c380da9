/*
 * Derives from DailyRestToShortViolation, so ViolationTypeHelper must test it before its base.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class DayliRestReceivedTooLateViolation : DailyRestToShortViolation
    {
    }
}
