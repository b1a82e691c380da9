/*
 * Holds one part of a trip as a persisted row, keyed by TripPartEntityId and linked to its trip,
 * country and amount currency through foreign-key ids plus navigation properties, with child rate
 * rows in PartRates. Equals compares the scalar properties field by field. The navigation
 * properties, PartRates, AlimonyDeduction and inherited members take no part in it. GetHashCode
 * mixes the same seventeen fields that Equals compares, so instances that compare equal always
 * hash alike.
 */
using System;
using System.Collections.Generic;

namespace ObvoRa.DataAccess.Entities
{
    public class TripPartEntity : EntityDefaultFieldsWithCustomerId, IEquatable<TripPartEntity>
    {
        public int TripPartEntityId { get; set; }
        public int CountryId { get; set; }
        public decimal? ExchangeRate { get; set; }
        public string ExchangeRateTableNumber { get; set; }
        public decimal HomelandCurrencyRate { get; set; }
        public decimal PartSizeNumeratorPart { get; set; }
        public decimal PartSizeDenominatorPart { get; set; }
        public decimal Amount { get; set; }
        public int? AmountCurrencyId { get; set; }
        public decimal AlimonyDeduction { get; set; }
        public DateTime PartDate { get; set; }
        public int TripEntityId { get; set; }
        public int Breakfast { get; set; }
        public bool BreakfastInParticle { get; set; }
        public int Dinner { get; set; }
        public bool DinnerInParticle { get; set; }
        public int Supper { get; set; }
        public bool SupperInParticle { get; set; }
        public virtual TripEntity Trip { get; set; }
        public virtual CurrencyDictionaryEntity AmountCurrency { get; set; }
        public virtual CountryDictionaryEntity Country { get; set; }
        public virtual List<TripPartRateEntity> PartRates { get; set; }


        /// <summary>
        /// Null yields false and the same reference yields true before any field is read. Otherwise
        /// the result is true only when every listed scalar matches. ExchangeRate and
        /// AmountCurrencyId use lifted == on nullables, so two nulls match and null against a value
        /// does not.
        /// </summary>
        public bool Equals(TripPartEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Decimal comparison is by value, so an Amount of 1.0 equals 1.00 even though their
            // scales differ.
            return TripPartEntityId == other.TripPartEntityId && CountryId == other.CountryId && ExchangeRate == other.ExchangeRate && string.Equals(ExchangeRateTableNumber, other.ExchangeRateTableNumber) && HomelandCurrencyRate == other.HomelandCurrencyRate && PartSizeNumeratorPart == other.PartSizeNumeratorPart && PartSizeDenominatorPart == other.PartSizeDenominatorPart && Amount == other.Amount && AmountCurrencyId == other.AmountCurrencyId && PartDate.Equals(other.PartDate) && TripEntityId == other.TripEntityId && Breakfast == other.Breakfast && BreakfastInParticle == other.BreakfastInParticle && Dinner == other.Dinner && DinnerInParticle == other.DinnerInParticle && Supper == other.Supper && SupperInParticle == other.SupperInParticle;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires the exact same runtime type, so an instance of a subclass never equals a
            // TripPartEntity through this overload, even when every field matches.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((TripPartEntity) obj);
        }

        /// <summary>
        /// The result depends on mutable properties. Changing any of them while the instance sits
        /// in a HashSet or serves as a Dictionary key leaves it unreachable there.
        /// </summary>
        public override int GetHashCode()
        {
            // unchecked lets the multiply wrap on overflow instead of throwing. Each step
            // multiplies the running value by 397 and XORs in the next field; for example, id 1
            // and CountryId 2 give (1*397)^2 = 399.
            unchecked
            {
                var hashCode = TripPartEntityId;
                hashCode = (hashCode * 397) ^ CountryId;
                // A null ExchangeRate hashes to 0 through Nullable<T>.GetHashCode, which matches
                // how two nulls compare equal.
                hashCode = (hashCode * 397) ^ ExchangeRate.GetHashCode();
                hashCode = (hashCode * 397) ^ (ExchangeRateTableNumber != null ? ExchangeRateTableNumber.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ HomelandCurrencyRate.GetHashCode();
                hashCode = (hashCode * 397) ^ PartSizeNumeratorPart.GetHashCode();
                hashCode = (hashCode * 397) ^ PartSizeDenominatorPart.GetHashCode();
                hashCode = (hashCode * 397) ^ Amount.GetHashCode();
                hashCode = (hashCode * 397) ^ AmountCurrencyId.GetHashCode();
                hashCode = (hashCode * 397) ^ PartDate.GetHashCode();
                hashCode = (hashCode * 397) ^ TripEntityId;
                hashCode = (hashCode * 397) ^ Breakfast;
                hashCode = (hashCode * 397) ^ BreakfastInParticle.GetHashCode();
                hashCode = (hashCode * 397) ^ Dinner;
                hashCode = (hashCode * 397) ^ DinnerInParticle.GetHashCode();
                hashCode = (hashCode * 397) ^ Supper;
                hashCode = (hashCode * 397) ^ SupperInParticle.GetHashCode();
                return hashCode;
            }
        }
    }
}
