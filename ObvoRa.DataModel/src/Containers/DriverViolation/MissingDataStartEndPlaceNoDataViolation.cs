/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * MissingDataStartEndPlaceNoDataViolation.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class MissingDataStartEndPlaceNoDataViolation : BaseViolation
    {
    }
}
