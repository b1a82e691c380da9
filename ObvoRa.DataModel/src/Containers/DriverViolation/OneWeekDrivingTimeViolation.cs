/*
 * Member-less BaseViolation subclass; ViolationTypeHelper maps it to
 * ViolationTypes.OneWeekDrivingTime.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class OneWeekDrivingTimeViolation:BaseViolation
    {
        
    }
}
