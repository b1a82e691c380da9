/*
 * WeekRestTimeViolation subclass that carries start and end times of two rest periods.
 * ViolationTypeHelper matches it by exact type.
 */
using System;

namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class WeekRestTimeDistanceViolation : WeekRestTimeViolation
    {
        public DateTime FirstRestStartTime { get; set; }
        public DateTime FirstRestEndTime { get; set; }
        public DateTime SecondRestStartTime { get; set; }
        public DateTime SecondRestEndTime { get; set; }
    }
}
