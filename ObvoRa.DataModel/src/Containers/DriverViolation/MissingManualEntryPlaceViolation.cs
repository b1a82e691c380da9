/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * ViolationTypes.MissingManualEntryPlaceViolation.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class MissingManualEntryPlaceViolation : BaseViolation
    {
    }
}
