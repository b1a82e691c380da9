/*
 * Maps an administration user with a required, unique login of at most 50 characters. Value
 * equality covers every column, PasswordHash included.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ObvoRa.DataAccess.Entities.Administration
{
    /// <summary>
    /// Application user of the administration database; the login is unique.
    /// </summary>
    public class UserEntity : AdministrationEntityDefaultFields, IEquatable<UserEntity>
    {
        public long UserEntityId { get; set; }
        public UserRole Role { get; set; }
        /// <summary>
        /// The unique index makes a second user with the same login fail at the database, and EF
        /// validation rejects an empty or over-long login before that.
        /// </summary>
        [Required, StringLength(50), Index(IsUnique = true)]
        public string Login { get; set; }
        public string PasswordHash { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }

        public bool Equals(UserEntity other)
        {
            // PasswordHash takes part, so a password change makes the old and new copies unequal.
            return other != null && UserEntityId == other.UserEntityId && Role == other.Role && string.Equals(Login, other.Login) && string.Equals(PasswordHash, other.PasswordHash) && string.Equals(Name, other.Name) && string.Equals(Surname, other.Surname);
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((UserEntity)obj);
        }

        public override int GetHashCode()
        {
            return UserEntityId.GetHashCode();
        }
    }
}
