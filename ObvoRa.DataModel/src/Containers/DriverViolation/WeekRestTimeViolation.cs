using System;

namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class WeekRestTimeViolation : BaseViolation
    {
        public TimeSpan ExpectedRestDuration { get; set; }
        public TimeSpan MaxDistanceBetweenWeekRests { get; set; }
    }
}
