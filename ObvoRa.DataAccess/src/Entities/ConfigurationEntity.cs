/*
 * Gives a company setting row value equality over its id, Name and Value, hashing by the id.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// One named setting of the company database.
    /// </summary>
    public class ConfigurationEntity : EntityDefaultFieldsWithCustomerId, IEquatable<ConfigurationEntity>
    {
        public int ConfigurationEntityId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }

        public bool Equals(ConfigurationEntity other)
        {
            // Two settings with the same Name and Value but different ids are unequal, and
            // string.Equals compares the strings ordinally and case-sensitively.
            return other != null && ConfigurationEntityId == other.ConfigurationEntityId && string.Equals(Name, other.Name) && string.Equals(Value, other.Value);
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((ConfigurationEntity)obj);
        }

        public override int GetHashCode()
        {
            // Only the id is hashed.
            return ConfigurationEntityId.GetHashCode();
        }
    }
}
