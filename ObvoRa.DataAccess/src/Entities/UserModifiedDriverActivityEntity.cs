/*
 * Records a user-modified driver activity interval. It has start and end times, an integer Type
 * and Source, three flags, a required driver link and an optional vehicle-identification link.
 * StartTime and EndTime carry the Index attribute from DataAnnotations.Schema, so their mapped
 * columns are indexed. Equals and GetHashCode cover the same ten scalar and id fields, never the
 * Driver or VehicleIdentification objects.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ObvoRa.DataAccess.Entities
{
    public class UserModifiedDriverActivityEntity : EntityDefaultFieldsWithCustomerId, IEquatable<UserModifiedDriverActivityEntity>
    {
        public int UserModifiedDriverActivityEntityId { get; set; }
        /// <summary>
        /// DateTime.Equals in Equals compares ticks only. Two times with equal ticks but a
        /// different Kind still count as equal.
        /// </summary>
        [Index]
        public DateTime StartTime { get; set; }
        [Index]
        public DateTime EndTime { get; set; }
        public int Type { get; set; }
        public bool FerryTrainCrossing { get; set; }
        public bool Crew { get; set; }
        public bool ManualEntry { get; set; }
        public int DriverEntityId { get; set; }
        public virtual DriverEntity Driver { get; set; }
        public int Source { get; set; }
        /// <summary>
        /// Optional link: the lifted == in Equals treats two nulls as equal, and a null value
        /// hashes to 0.
        /// </summary>
        public int? VehicleIdentificationEntityId { get; set; }
        public virtual VehicleIdentificationEntity VehicleIdentification { get; set; }

        /// <summary>
        /// Returns true only when all ten fields match. The &amp;&amp; chain stops at the first
        /// mismatch.
        /// </summary>
        public bool Equals(UserModifiedDriverActivityEntity other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return UserModifiedDriverActivityEntityId == other.UserModifiedDriverActivityEntityId
                && StartTime.Equals(other.StartTime)
                && EndTime.Equals(other.EndTime)
                && Type == other.Type
                && FerryTrainCrossing == other.FerryTrainCrossing
                && Crew == other.Crew
                && ManualEntry == other.ManualEntry
                && DriverEntityId == other.DriverEntityId
                && Source == other.Source
                && VehicleIdentificationEntityId == other.VehicleIdentificationEntityId;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return obj.GetType() == GetType() && Equals((UserModifiedDriverActivityEntity)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Each bool flag hashes to 1 or 0, so it can flip at most the lowest bit of the
                // scaled running value.
                var hashCode = UserModifiedDriverActivityEntityId;
                hashCode = (hashCode * 397) ^ StartTime.GetHashCode();
                hashCode = (hashCode * 397) ^ EndTime.GetHashCode();
                hashCode = (hashCode * 397) ^ Type;
                hashCode = (hashCode * 397) ^ FerryTrainCrossing.GetHashCode();
                hashCode = (hashCode * 397) ^ Crew.GetHashCode();
                hashCode = (hashCode * 397) ^ ManualEntry.GetHashCode();
                hashCode = (hashCode * 397) ^ DriverEntityId;
                hashCode = (hashCode * 397) ^ Source;
                hashCode = (hashCode * 397) ^ VehicleIdentificationEntityId.GetHashCode();
                return hashCode;
            }
        }
    }
}
