/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * ViolationTypes.MissingDataStartEndPlaceViolation.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class MissingDataStartEndPlaceViolation : BaseViolation
    {
        
    }
}
