/*
 * Links one vehicle to one group by the pair of ids; since it has no key of its own, equality
 * compares both ids.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// Membership of one vehicle in one group.
    /// </summary>
    public class VehiclesGroupEntityVehicleEntity : EntityDefaultFieldsWithCustomerId, IEquatable<VehiclesGroupEntityVehicleEntity>
    {
        public int VehiclesGroupEntityId { get; set; }
        public int VehicleEntityId { get; set; }
        public virtual VehicleEntity Vehicle { get; set; }

        public bool Equals(VehiclesGroupEntityVehicleEntity other)
        {
            return other != null && VehiclesGroupEntityId == other.VehiclesGroupEntityId && VehicleEntityId == other.VehicleEntityId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((VehiclesGroupEntityVehicleEntity)obj);
        }

        public override int GetHashCode()
        {
            // Only the group id feeds the hash, so every membership of one group shares one hash
            // code and Equals separates them by vehicle id.
            return VehiclesGroupEntityId.GetHashCode();
        }
    }
}
