/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * ViolationTypes.ManualDrivingViolation.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class ManualDrivingViolation : BaseViolation
    {
    }
}
