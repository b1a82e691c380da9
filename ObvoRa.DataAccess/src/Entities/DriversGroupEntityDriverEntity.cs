/*
 * Links one group id to one driver id and treats two links as equal when both ids match.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// Membership of one driver in one group.
    /// </summary>
    public class DriversGroupEntityDriverEntity : EntityDefaultFieldsWithCustomerId, IEquatable<DriversGroupEntityDriverEntity>
    {
        public int DriversGroupEntityId { get; set; }
        public int DriverEntityId { get; set; }
        public virtual DriverEntity Driver { get; set; }

        public bool Equals(DriversGroupEntityDriverEntity other)
        {
            return other != null && DriversGroupEntityId == other.DriversGroupEntityId && DriverEntityId == other.DriverEntityId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((DriversGroupEntityDriverEntity)obj);
        }

        public override int GetHashCode()
        {
            // Only the group id feeds the hash; this is consistent with Equals, but every member
            // of a group shares it, so a set of one group's links falls into a single bucket.
            return DriversGroupEntityId.GetHashCode();
        }
    }
}
