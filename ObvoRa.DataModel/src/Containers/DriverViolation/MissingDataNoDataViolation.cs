/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * ViolationTypes.MissingDataNoDataViolation.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class MissingDataNoDataViolation: BaseViolation
    {
    }
}
