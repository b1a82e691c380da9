using System;

namespace ObvoRa.DataModel.Containers.DriverViolation
{
    public class DailyDrivingTimeViolation : BaseViolation
    {
        public TimeSpan PermissibleDailyDrivingTime { get; set; }
        public TimeSpan MaxDayBreakTime { get; set; }
    }
}
