/*
 * Common shape of a violation: its start and end times, a TimeSpan size and a mobility package
 * flag.
 */
using System;

namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public interface IDriverViolation
    {
        DateTime ViolationStartTime { get; set; }
        DateTime ViolationEndTime { get; set; }
        TimeSpan ViolationSize { get; set; }
        bool IsMobilityPackageViolation { get; set; }
    }
}
