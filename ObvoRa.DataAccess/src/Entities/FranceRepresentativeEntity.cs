/*
 * Stores a customer's representative details for France: a document location code, company name,
 * address parts, contact data and SIRET number. Equality is by value over the key and every
 * property declared here, and GetHashCode folds in exactly those fields, so Equal instances always
 * share a hash. Inherited properties take no part in either.
 */
namespace ObvoRa.DataAccess.Entities
{
    using System;

    public class FranceRepresentativeEntity : EntityDefaultFieldsWithCustomerId, IEquatable<FranceRepresentativeEntity>
    {
        public int FranceRepresentativeEntityId { get; set; }

        public short FranceRepresentativeDocumentLocation { get; set; }

        public string FranceRepresentativeCompanyName { get; set; }

        public string FranceRepresentativeAddress { get; set; }

        public string FranceRepresentativePostalCode { get; set; }

        public string FranceRepresentativeCity { get; set; }

        public string FranceRepresentativeEmail { get; set; }

        public string FranceRepresentativePhone { get; set; }

        public string FranceRepresentativeSiretNumber { get; set; }

        public bool Equals(FranceRepresentativeEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // The && chain stops at the first mismatch, checking the key first. Each string pair
            // is compared ordinally and case-sensitively, so "Paris" and "PARIS" differ, while two
            // nulls count as equal.
            return this.FranceRepresentativeEntityId == other.FranceRepresentativeEntityId
                   && this.FranceRepresentativeDocumentLocation == other.FranceRepresentativeDocumentLocation
                   && string.Equals(this.FranceRepresentativeCompanyName, other.FranceRepresentativeCompanyName)
                   && string.Equals(this.FranceRepresentativeAddress, other.FranceRepresentativeAddress)
                   && string.Equals(this.FranceRepresentativePostalCode, other.FranceRepresentativePostalCode)
                   && string.Equals(this.FranceRepresentativeCity, other.FranceRepresentativeCity)
                   && string.Equals(this.FranceRepresentativeEmail, other.FranceRepresentativeEmail)
                   && string.Equals(this.FranceRepresentativePhone, other.FranceRepresentativePhone)
                   && string.Equals(this.FranceRepresentativeSiretNumber, other.FranceRepresentativeSiretNumber);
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

            // Exact runtime type match is required, so a derived-type instance is never equal
            // through this overload even if all fields agree.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return this.Equals((FranceRepresentativeEntity)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Starts from the int key itself, then for each field multiplies by 397 and XORs
                // in that field's hash, with unchecked wrap-around on overflow. A null string
                // contributes 0. For key 1, the first step gives 1 * 397 = 397 before the location
                // hash is XORed in.
                var hashCode = this.FranceRepresentativeEntityId;
                hashCode = (hashCode * 397) ^ this.FranceRepresentativeDocumentLocation.GetHashCode();
                hashCode = (hashCode * 397) ^ (this.FranceRepresentativeCompanyName != null ? this.FranceRepresentativeCompanyName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (this.FranceRepresentativeAddress != null ? this.FranceRepresentativeAddress.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (this.FranceRepresentativePostalCode != null ? this.FranceRepresentativePostalCode.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (this.FranceRepresentativeCity != null ? this.FranceRepresentativeCity.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (this.FranceRepresentativeEmail != null ? this.FranceRepresentativeEmail.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (this.FranceRepresentativePhone != null ? this.FranceRepresentativePhone.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (this.FranceRepresentativeSiretNumber != null ? this.FranceRepresentativeSiretNumber.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
