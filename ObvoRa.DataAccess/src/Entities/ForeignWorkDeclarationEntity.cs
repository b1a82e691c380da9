/*
 * Holds one driver's foreign-work declaration: a date range, a declaration type, a code, whether
 * confirmation arrived, and the driver it belongs to. Equality compares the key, both dates, type,
 * flag, code and driver id. GetHashCode mixes exactly the same fields, so two Equal instances
 * always get the same hash and can serve as hash-set members or dictionary keys while those fields
 * stay unchanged.
 */
namespace ObvoRa.DataAccess.Entities
{
    using System;

    public class ForeignWorkDeclarationEntity : EntityDefaultFields, IEquatable<ForeignWorkDeclarationEntity>
    {
        public long ForeignWorkDeclarationEntityId { get; set; }

        public DateTime DateFrom { get; set; }

        public DateTime DateTo { get; set; }

        public ForeignWorkDeclarationType DeclarationType { get; set; }

        public bool ConfirmationReceived { get; set; }

        public string DeclarationCode { get; set; }

        /// <summary>
        /// Foreign key to the owning driver; equality compares this id rather than the DriverEntity
        /// navigation, so whether the navigation is loaded has no effect on the result.
        /// </summary>
        public int DriverEntityId { get; set; }

        public virtual DriverEntity DriverEntity { get; set; }

        /// <summary>
        /// Checks the fields in a fixed order and returns false at the first mismatch. The static
        /// string.Equals compares ordinally and case-sensitively, and treats two null codes as
        /// equal.
        /// </summary>
        public bool Equals(ForeignWorkDeclarationEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            if (ForeignWorkDeclarationEntityId != other.ForeignWorkDeclarationEntityId)
            {
                return false;
            }

            if (!DateFrom.Equals(other.DateFrom))
            {
                return false;
            }

            if (!DateTo.Equals(other.DateTo))
            {
                return false;
            }

            if (DeclarationType != other.DeclarationType)
            {
                return false;
            }

            if (ConfirmationReceived != other.ConfirmationReceived)
            {
                return false;
            }

            if (!string.Equals(DeclarationCode, other.DeclarationCode))
            {
                return false;
            }

            if (DriverEntityId != other.DriverEntityId)
            {
                return false;
            }

            return true;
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

            // Requires the exact same runtime type, so an instance of a derived type never equals
            // a base instance through this overload, even when every field matches.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return Equals((ForeignWorkDeclarationEntity)obj);
        }

        public override int GetHashCode()
        {
            // Each step multiplies the running value by 397 and XORs in the next field. Unchecked
            // lets the product wrap on overflow even if the project enables overflow checking. The
            // enum enters as its int value, and a null code adds 0.
            unchecked
            {
                var hashCode = ForeignWorkDeclarationEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ DateFrom.GetHashCode();
                hashCode = (hashCode * 397) ^ DateTo.GetHashCode();
                hashCode = (hashCode * 397) ^ (int)DeclarationType;
                hashCode = (hashCode * 397) ^ ConfirmationReceived.GetHashCode();
                hashCode = (hashCode * 397) ^ (DeclarationCode != null ? DeclarationCode.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ DriverEntityId;
                return hashCode;
            }
        }
    }
}
