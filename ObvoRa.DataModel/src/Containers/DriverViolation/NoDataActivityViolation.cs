/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * ViolationTypes.NoDataActivityViolation.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class NoDataActivityViolation : BaseViolation
    {
    }
}
