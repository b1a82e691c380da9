/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * ViolationTypes.NoHomeReturnViolation.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class NoHomeReturnViolation : BaseViolation
    {
    }
}
