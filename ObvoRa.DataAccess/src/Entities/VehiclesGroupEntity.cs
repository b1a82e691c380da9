/*
 * Names and describes a group of vehicles whose members are held as link rows in VehicleGroups.
 * Equality compares only the key, name and description, never the member list, so two groups with
 * the same fields but different vehicles are equal.
 */
using System;
using System.Collections.Generic;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// A named group of vehicles.
    /// </summary>
    public class VehiclesGroupEntity : EntityDefaultFieldsWithCustomerId, IEquatable<VehiclesGroupEntity>
    {
        public int VehiclesGroupEntityId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public virtual List<VehiclesGroupEntityVehicleEntity> VehicleGroups { get; set; }

        public bool Equals(VehiclesGroupEntity other)
        {
            return other != null && VehiclesGroupEntityId == other.VehiclesGroupEntityId && string.Equals(Name, other.Name) && string.Equals(Description, other.Description);
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((VehiclesGroupEntity)obj);
        }

        public override int GetHashCode()
        {
            // The hash comes from the key only.
            return VehiclesGroupEntityId.GetHashCode();
        }
    }
}
