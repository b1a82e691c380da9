/*
 * Maps a link row between an alert and a driver card. Equality looks at the row id and both
 * foreign keys, never at the loaded Alert or DriverCard objects.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// Links an alert to the driver card it concerns.
    /// </summary>
    public class AlertToDriverCardEntity : EntityDefaultFieldsWithCustomerId, IEquatable<AlertToDriverCardEntity>
    {
        public int AlertToDriverCardEntityId { get; set; }
        public int AlertEntityId { get; set; }
        public virtual AlertEntity Alert { get; set; }
        public int DriverCardEntityId { get; set; }
        public virtual DriverCardEntity DriverCard { get; set; }

        public bool Equals(AlertToDriverCardEntity other)
        {
            // Two links to the same alert and card are still unequal when their own ids differ.
            return other != null && AlertToDriverCardEntityId == other.AlertToDriverCardEntityId && AlertEntityId == other.AlertEntityId && DriverCardEntityId == other.DriverCardEntityId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((AlertToDriverCardEntity)obj);
        }

        public override int GetHashCode()
        {
            // The hash uses only the link's own id.
            return AlertToDriverCardEntityId.GetHashCode();
        }
    }
}
