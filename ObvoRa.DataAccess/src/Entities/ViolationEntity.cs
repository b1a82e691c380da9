/*
 * Holds one violation recorded against a driver over a time span. It has an integer Type, a charge
 * symbol, a Weight string, driver and company charge amounts, free-text Content, and a flag to
 * ignore the charge. Equals and GetHashCode combine the same eleven fields in the same order. The
 * Driver object is left out of both.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    public class ViolationEntity : EntityDefaultFieldsWithCustomerId, IEquatable<ViolationEntity>
    {
        public int ViolationEntityId { get; set; }
        public int DriverEntityId { get; set; }

        public virtual DriverEntity Driver { get; set; }

        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public int Type { get; set; }
        public string ChargeSymbol { get; set; }
        /// <summary>
        /// Weight is a string, so Equals compares it as text: "1" and "1.0" are different.
        /// </summary>
        public string Weight { get; set; }
        public decimal DriverCharge { get; set; }
        public decimal CompanyCharge { get; set; }
        public string Content { get; set; }
        public bool IgnoreViolationCharge { get; set; }

        public bool Equals(ViolationEntity other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // The charges go through object.Equals, which boxes both decimals and then uses
            // decimal equality. As with ==, 5.0 and 5.00 match.
            return ViolationEntityId == other.ViolationEntityId
                   && DriverEntityId == other.DriverEntityId
                   && StartTime.Equals(other.StartTime)
                   && EndTime.Equals(other.EndTime)
                   && string.Equals(ChargeSymbol, other.ChargeSymbol)
                   && string.Equals(Weight, other.Weight)
                   && object.Equals(DriverCharge, other.DriverCharge)
                   && object.Equals(CompanyCharge, other.CompanyCharge)
                   && string.Equals(Content, other.Content)
                   && Type == other.Type
                   && IgnoreViolationCharge == other.IgnoreViolationCharge;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            return obj.GetType() == GetType() && Equals((ViolationEntity)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = ViolationEntityId;
                // GetHashCode on an int returns the value itself. This step gives the same result
                // as XORing DriverEntityId directly, as the other files do for int ids.
                hashCode = (hashCode * 397) ^ DriverEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ StartTime.GetHashCode();
                hashCode = (hashCode * 397) ^ EndTime.GetHashCode();
                hashCode = (hashCode * 397) ^ (ChargeSymbol != null ? ChargeSymbol.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Weight != null ? Weight.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ DriverCharge.GetHashCode();
                hashCode = (hashCode * 397) ^ CompanyCharge.GetHashCode();
                hashCode = (hashCode * 397) ^ (Content != null ? Content.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Type;
                hashCode = (hashCode * 397) ^ IgnoreViolationCharge.GetHashCode();
                return hashCode;
            }
        }
    }
}
