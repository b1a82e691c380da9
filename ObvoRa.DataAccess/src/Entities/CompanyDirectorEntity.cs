/*
 * Maps a company director row with personal and contact details and optional links to a birth
 * country and a second country. Rows are compared by all scalar columns, and the hash uses the id
 * alone.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// The company's director, as declared to foreign authorities.
    /// </summary>
    public class CompanyDirectorEntity : EntityDefaultFieldsWithCustomerId, IEquatable<CompanyDirectorEntity>
    {
        public int CompanyDirectorEntityId { get; set; }
        public string DirectorSurname { get; set; }
        public string DirectorFirstName { get; set; }
        /// <summary>
        /// Not nullable, so a director always carries a birthday; a new object holds
        /// DateTime.MinValue until one is set.
        /// </summary>
        public DateTime DirectorBirthday { get; set; }
        public string DirectorBirthPlace { get; set; }
        public string DirectorAddress { get; set; }
        public string DirectorCity { get; set; }
        public string DirectorPostalCode { get; set; }
        public string DirectorEmail { get; set; }
        public string DirectorIdentificationNumber { get; set; }
        public string DirectorPhoneNumber { get; set; }
        /// <summary>
        /// Stored as a short; Equals compares the number.
        /// </summary>
        public short DirectorSex { get; set; }
        /// <summary>
        /// Both country keys are nullable, so either link may be absent. Equals compares the keys
        /// and never the loaded CountryDictionaryEntity objects.
        /// </summary>
        public int? DirectorBirthCountryId { get; set; }
        public virtual CountryDictionaryEntity DirectorBirthCountry { get; set; }
        public int? DirectorCountryId { get; set; }
        public virtual CountryDictionaryEntity DirectorCountry { get; set; }

        public bool Equals(CompanyDirectorEntity other)
        {
            // Every string goes through string.Equals, so null and an empty string count as
            // different values.
            return other != null && CompanyDirectorEntityId == other.CompanyDirectorEntityId && string.Equals(DirectorSurname, other.DirectorSurname) && string.Equals(DirectorFirstName, other.DirectorFirstName) && DirectorBirthday == other.DirectorBirthday && string.Equals(DirectorBirthPlace, other.DirectorBirthPlace) && string.Equals(DirectorAddress, other.DirectorAddress) && string.Equals(DirectorCity, other.DirectorCity) && string.Equals(DirectorPostalCode, other.DirectorPostalCode) && string.Equals(DirectorEmail, other.DirectorEmail) && string.Equals(DirectorIdentificationNumber, other.DirectorIdentificationNumber) && string.Equals(DirectorPhoneNumber, other.DirectorPhoneNumber) && DirectorSex == other.DirectorSex && DirectorBirthCountryId == other.DirectorBirthCountryId && DirectorCountryId == other.DirectorCountryId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((CompanyDirectorEntity)obj);
        }

        public override int GetHashCode()
        {
            // The hash uses only the id, so two unsaved directors that share the default id 0 hash
            // alike though they may be unequal.
            return CompanyDirectorEntityId.GetHashCode();
        }
    }
}
