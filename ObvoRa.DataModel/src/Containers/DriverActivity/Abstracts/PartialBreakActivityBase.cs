using System;

namespace ObvoRa.DataModel.Containers.DriverActivity.Abstracts
{
    /// <summary>
    /// Split break: the first part ends at FirstPartRestEndTime, the second starts at SecondPartBreakStartTime.
    /// </summary>
    public abstract class PartialBreakActivityBase : BreakEvent
    {
        public DateTime FirstPartRestEndTime { get; set; }
        public DateTime? SecondPartBreakStartTime { get; set; }
    }
}
