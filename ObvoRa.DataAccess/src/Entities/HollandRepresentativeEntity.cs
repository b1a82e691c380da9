/*
 * Holds a customer's representative for the Netherlands as a person record: names, birthday,
 * address, city, contact details, an identification number and a sex code. Equals and GetHashCode
 * both cover the key and each of these properties, so Equal instances hash the same. Inherited
 * properties are ignored.
 */
namespace ObvoRa.DataAccess.Entities
{
    using System;

    public class HollandRepresentativeEntity : EntityDefaultFieldsWithCustomerId, IEquatable<HollandRepresentativeEntity>
    {
        public int HollandRepresentativeEntityId { get; set; }

        public string Surname { get; set; }

        public string FirstName { get; set; }

        public DateTime Birthday { get; set; }

        public string Address { get; set; }

        public string City { get; set; }

        public string Email { get; set; }

        public string PhoneNumber { get; set; }

        public string IdentificationNumber { get; set; }

        public short Sex { get; set; }

        public bool Equals(HollandRepresentativeEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // A mismatch on any property ends the chain. Birthday compares full DateTime ticks, so
            // the same calendar day with a different time of day is not equal.
            return this.HollandRepresentativeEntityId == other.HollandRepresentativeEntityId
                   && string.Equals(this.Surname, other.Surname)
                   && string.Equals(this.FirstName, other.FirstName)
                   && this.Birthday.Equals(other.Birthday)
                   && string.Equals(this.Address, other.Address)
                   && string.Equals(this.City, other.City)
                   && string.Equals(this.Email, other.Email)
                   && string.Equals(this.PhoneNumber, other.PhoneNumber)
                   && string.Equals(this.IdentificationNumber, other.IdentificationNumber)
                   && this.Sex == other.Sex;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }

            // Exact runtime type match is required, so derived-type instances never compare equal
            // through this overload.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return this.Equals((HollandRepresentativeEntity)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Folds in the same ten fields as Equals by multiplying by 397 and XORing,
                // unchecked so that overflow wraps. Null strings add 0, and the short Sex code
                // goes through its own GetHashCode.
                var hashCode = this.HollandRepresentativeEntityId;
                hashCode = (hashCode * 397) ^ (this.Surname != null ? this.Surname.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (this.FirstName != null ? this.FirstName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ this.Birthday.GetHashCode();
                hashCode = (hashCode * 397) ^ (this.Address != null ? this.Address.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (this.City != null ? this.City.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (this.Email != null ? this.Email.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (this.PhoneNumber != null ? this.PhoneNumber.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (this.IdentificationNumber != null ? this.IdentificationNumber.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ this.Sex.GetHashCode();
                return hashCode;
            }
        }
    }
}
