using System;

namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class DailyWorkingTimeWithoutBreakViolation : BaseViolation
    {
        public TimeSpan DailyWorkingTime { get; set; }
    }
}
