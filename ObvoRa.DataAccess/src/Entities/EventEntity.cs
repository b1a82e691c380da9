/*
 * Stores one typed event of a driver with its time span and a text payload, and compares events
 * over every column and the driver key.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// A driver event (rest, crossing, ...) serialized as JSON in Content.
    /// </summary>
    public class EventEntity : EntityDefaultFieldsWithCustomerId, IEquatable<EventEntity>
    {
        public int EventEntityId { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public int EventType { get; set; }
        /// <summary>
        /// Content compares ordinally as a whole string, so the same data serialized with different
        /// spacing or property order counts as a different event.
        /// </summary>
        public string Content { get; set; }
        public int DriverEntityId { get; set; }
        public virtual DriverEntity Driver { get; set; }

        public bool Equals(EventEntity other)
        {
            return other != null && EventEntityId == other.EventEntityId && StartTime == other.StartTime && EndTime == other.EndTime && EventType == other.EventType && string.Equals(Content, other.Content) && DriverEntityId == other.DriverEntityId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((EventEntity)obj);
        }

        public override int GetHashCode()
        {
            return EventEntityId.GetHashCode();
        }
    }
}
