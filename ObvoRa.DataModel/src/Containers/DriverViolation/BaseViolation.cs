using System;

namespace ObvoRa.DataModel.Containers.DriverViolation
{
    /// <summary>
    /// Breach found by a violation algorithm: when it happened and by how much the rule was missed.
    /// </summary>
    public abstract class BaseViolation : IDriverViolation
    {
        public DateTime ViolationStartTime { get; set; }
        public DateTime ViolationEndTime { get; set; }
        public TimeSpan ViolationSize { get; set; }
        public bool IsMobilityPackageViolation { get; set; }
    }
}
