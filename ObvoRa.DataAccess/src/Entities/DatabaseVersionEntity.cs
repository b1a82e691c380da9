/*
 * Holds one stored version string under an integer id, with value equality over both fields and a
 * hash built from the id alone.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// The application version the database was last brought up to.
    /// </summary>
    public class DatabaseVersionEntity : EntityDefaultFields, IEquatable<DatabaseVersionEntity>
    {
        public int DatabaseVersionEntityId { get; set; }
        public string Version { get; set; }

        public bool Equals(DatabaseVersionEntity other)
        {
            return other != null && DatabaseVersionEntityId == other.DatabaseVersionEntityId && string.Equals(Version, other.Version);
        }

        public override bool Equals(object obj)
        {
            // Requires the exact runtime type, so an instance of a derived class never equals a
            // base-class instance.
            return obj != null && obj.GetType() == GetType() && Equals((DatabaseVersionEntity)obj);
        }

        public override int GetHashCode()
        {
            return DatabaseVersionEntityId.GetHashCode();
        }
    }
}
