/*
 * Dictionary entry naming a payment method, compared by its id and name.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    public class PaymentMethodDictionaryEntity : EntityDefaultFieldsWithCustomerId, IEquatable<PaymentMethodDictionaryEntity>
    {
        #region Properties

        public int PaymentMethodDictionaryEntityId { get; set; }

        public string Name { get; set; }

        #endregion

        #region Equatable

        /// <summary>
        /// Name is compared ordinally and case-sensitively, with two null names counting as equal;
        /// inherited members are ignored.
        /// </summary>
        public bool Equals(PaymentMethodDictionaryEntity other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            return PaymentMethodDictionaryEntityId == other.PaymentMethodDictionaryEntityId
                   && string.Equals(Name, other.Name);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((PaymentMethodDictionaryEntity)obj);
        }

        /// <summary>
        /// Mixes the id times 397 with the name hash, using 0 for a null name so it agrees with
        /// Equals treating two nulls as equal.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = (PaymentMethodDictionaryEntityId * 397) ^ (Name != null ? Name.GetHashCode() : 0);

                return hashCode;
            }
        }

        #endregion
    }
}
