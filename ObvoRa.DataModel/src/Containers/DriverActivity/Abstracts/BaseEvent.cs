using System;

namespace ObvoRa.DataModel.Containers.DriverActivity.Abstracts
{
    /// <summary>
    /// Time span of any event on the driver's timeline; two events are alike when start and end match,
    /// and equal when they are also of the same kind.
    /// </summary>
    public abstract class BaseEvent : ICloneable
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }

        public TimeSpan Duration => EndTime - StartTime;

        public abstract EventType EventType { get; }

        public static bool AreEqual(BaseEvent first, BaseEvent second)
        {
            if (ReferenceEquals(first, second))
                return true;
            if (first == null || second == null)
                return false;
            return first.StartTime == second.StartTime && first.EndTime == second.EndTime;
        }

        public override bool Equals(object obj)
        {
            return obj is BaseEvent other && GetType() == other.GetType() && AreEqual(this, other);
        }

        public override int GetHashCode()
        {
            return StartTime.GetHashCode() ^ EndTime.GetHashCode();
        }

        public virtual object Clone()
        {
            return MemberwiseClone();
        }
    }
}
