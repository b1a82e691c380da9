/*
 * Maps a company row of the administration database with a required, unique name of at most 450
 * characters. Value equality covers its scalar columns, and the hash uses only the id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ObvoRa.DataAccess.Entities.Administration
{
    /// <summary>
    /// A company known to the administration database; UniqueIdentifier names its own database.
    /// </summary>
    public class CompanyConfigurationEntity : AdministrationEntityDefaultFields, IEquatable<CompanyConfigurationEntity>
    {
        public long CompanyConfigurationEntityId { get; set; }
        /// <summary>
        /// Index(IsUnique = true) makes the database reject a second row with the same name, and
        /// Required with StringLength(450) bounds the indexed column. EF validation rejects a null,
        /// empty or longer name on save.
        /// </summary>
        [Required, StringLength(450), Index(IsUnique = true)]
        public string CompanyName { get; set; }
        public string UniqueIdentifier { get; set; }
        public string Description { get; set; }
        public string AssignedUsers { get; set; }
        public bool WebSupport { get; set; }
        public bool SubscriptionEnabled { get; set; }
        /// <summary>
        /// A nullable date. In Equals a null matches only null, so a row with a Deleted date never
        /// equals its copy without one.
        /// </summary>
        public DateTime? Deleted { get; set; }

        public bool Equals(CompanyConfigurationEntity other)
        {
            return other != null && CompanyConfigurationEntityId == other.CompanyConfigurationEntityId && string.Equals(CompanyName, other.CompanyName) && string.Equals(UniqueIdentifier, other.UniqueIdentifier) && string.Equals(Description, other.Description) && string.Equals(AssignedUsers, other.AssignedUsers) && WebSupport == other.WebSupport && SubscriptionEnabled == other.SubscriptionEnabled && Deleted == other.Deleted;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((CompanyConfigurationEntity)obj);
        }

        public override int GetHashCode()
        {
            return CompanyConfigurationEntityId.GetHashCode();
        }
    }
}
