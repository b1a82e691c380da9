/*
 * Stores a named, described group of drivers with its membership rows; equality looks only at the
 * key, name and description, not at the members.
 */
using System;
using System.Collections.Generic;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// A named group of drivers.
    /// </summary>
    public class DriversGroupEntity : EntityDefaultFieldsWithCustomerId, IEquatable<DriversGroupEntity>
    {
        public int DriversGroupEntityId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Membership rows are DriversGroupEntityDriverEntity objects; the list has no initializer
        /// and is null until assigned.
        /// </summary>
        public virtual List<DriversGroupEntityDriverEntity> DriverGroups { get; set; }

        public bool Equals(DriversGroupEntity other)
        {
            return other != null && DriversGroupEntityId == other.DriversGroupEntityId && string.Equals(Name, other.Name) && string.Equals(Description, other.Description);
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((DriversGroupEntity)obj);
        }

        public override int GetHashCode()
        {
            return DriversGroupEntityId.GetHashCode();
        }
    }
}
