/*
 * Gives an administration setting row value equality: the id, Name and Value must all match.
 */
using System;

namespace ObvoRa.DataAccess.Entities.Administration
{
    /// <summary>
    /// One named setting of the administration database.
    /// </summary>
    public class AdministrationConfigurationEntity : AdministrationEntityDefaultFields, IEquatable<AdministrationConfigurationEntity>
    {
        public int AdministrationConfigurationEntityId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }

        public bool Equals(AdministrationConfigurationEntity other)
        {
            // Both strings go through string.Equals, which compares ordinally and case-sensitively
            // and treats two nulls as equal, so "A" and "a" differ.
            return other != null && AdministrationConfigurationEntityId == other.AdministrationConfigurationEntityId && string.Equals(Name, other.Name) && string.Equals(Value, other.Value);
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((AdministrationConfigurationEntity)obj);
        }

        public override int GetHashCode()
        {
            // Only the id feeds the hash, so two settings with the same id hash alike even when
            // their values differ.
            return AdministrationConfigurationEntityId.GetHashCode();
        }
    }
}
