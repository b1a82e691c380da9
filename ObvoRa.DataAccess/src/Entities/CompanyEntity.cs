/*
 * Maps the company row: address and contact strings, registration numbers, and optional keys to a
 * country, a director and representatives for France and Holland. Equality compares every scalar
 * column and each foreign key, but none of the loaded navigation objects, so a changed director
 * detail leaves two company rows equal.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// The company that owns this database, with its director and foreign representatives.
    /// </summary>
    public class CompanyEntity : EntityDefaultFieldsWithCustomerId, IEquatable<CompanyEntity>
    {
        public int CompanyEntityId { get; set; }
        public string Name { get; set; }
        public string City { get; set; }
        public string Street { get; set; }
        public string BuildingNumber { get; set; }
        public string FlatNumber { get; set; }
        public string PostalCode { get; set; }
        public string Post { get; set; }
        public string Email { get; set; }
        public string ContactPerson { get; set; }
        public string Position { get; set; }
        public string Fax { get; set; }
        public string Krs { get; set; }
        public string MobilePhone { get; set; }
        public string OfficePhone { get; set; }
        public string Nip { get; set; }
        public string Regon { get; set; }
        public string Www { get; set; }
        public string LegalStatus { get; set; }
        public string LicenseNumber { get; set; }
        /// <summary>
        /// Each foreign key here is nullable, so a company can exist with no country, director or
        /// representative set.
        /// </summary>
        public int? CountryId { get; set; }
        public virtual CountryDictionaryEntity Country { get; set; }
        /// <summary>
        /// EF conventions pair this key with the CompanyDirectorEntity navigation because the key
        /// is the navigation's name plus Id; the same holds for both representative keys.
        /// </summary>
        public int? CompanyDirectorEntityId { get; set; }
        public virtual CompanyDirectorEntity CompanyDirectorEntity { get; set; }
        public int? FranceRepresentativeEntityId { get; set; }
        public virtual FranceRepresentativeEntity FranceRepresentativeEntity { get; set; }
        public int? HollandRepresentativeEntityId { get; set; }
        public virtual HollandRepresentativeEntity HollandRepresentativeEntity { get; set; }

        public bool Equals(CompanyEntity other)
        {
            // Every string is compared with ordinal string.Equals, so a difference in letter case
            // alone makes two rows unequal, while two nulls match.
            return other != null && CompanyEntityId == other.CompanyEntityId && string.Equals(Name, other.Name) && string.Equals(City, other.City) && string.Equals(Street, other.Street) && string.Equals(BuildingNumber, other.BuildingNumber) && string.Equals(FlatNumber, other.FlatNumber) && string.Equals(PostalCode, other.PostalCode) && string.Equals(Post, other.Post) && string.Equals(Email, other.Email) && string.Equals(ContactPerson, other.ContactPerson) && string.Equals(Position, other.Position) && string.Equals(Fax, other.Fax) && string.Equals(Krs, other.Krs) && string.Equals(MobilePhone, other.MobilePhone) && string.Equals(OfficePhone, other.OfficePhone) && string.Equals(Nip, other.Nip) && string.Equals(Regon, other.Regon) && string.Equals(Www, other.Www) && string.Equals(LegalStatus, other.LegalStatus) && string.Equals(LicenseNumber, other.LicenseNumber) && CountryId == other.CountryId && CompanyDirectorEntityId == other.CompanyDirectorEntityId && FranceRepresentativeEntityId == other.FranceRepresentativeEntityId && HollandRepresentativeEntityId == other.HollandRepresentativeEntityId;
        }

        public override bool Equals(object obj)
        {
            // Requires the same runtime type before the typed comparison, so null or any other
            // type gives false.
            return obj != null && obj.GetType() == GetType() && Equals((CompanyEntity)obj);
        }

        public override int GetHashCode()
        {
            return CompanyEntityId.GetHashCode();
        }
    }
}
