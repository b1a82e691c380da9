/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * ViolationTypes.DrivingWithoutBreak.
 */
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class DrivingWithoutBreakViolation:BaseViolation
    {
        
    }
}
