/*
 * Builds a daily rest violation from a rest description, the original rest activity and the rest
 * duration that was expected.
 */
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.DriverViolation;
using System;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces
{
    public interface IDailyRestViolationCreator
    {
        DailyRestViolation CreateViolation(DailyRestDescription dailyRestDescriptor, DailyRestActivity originalRest, TimeSpan expectedRestDuration);
    }
}
