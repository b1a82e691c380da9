/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * ViolationTypes.InvalidFerryTrainViolation.
 */
namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class InvalidFerryTrainViolation : BaseViolation
    {
        
    }
}
