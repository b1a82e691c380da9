/*
 * Represents a trip duration factor as a fraction of two decimals, counting days away as whole
 * days plus a third, a half or a whole of a day. Only the numerator and denominator are stored.
 * The integer and fractional views, sums and text form are all derived from them. CreateAwayFactor
 * builds a factor from a duration, addition combines two factors, and multiplying a decimal by a
 * factor scales an amount by it.
 */
using System;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Trips
{
    public class TripFactor
    {
        private decimal _factorNumeratorPart;
        private decimal _factorDenominatorPart;

        public TripFactor()
        {
            // Starts as 0/1, so a fresh factor is zero and has a usable denominator.
            _factorDenominatorPart = decimal.One;
        }

        public decimal FactorNumeratorPart
        {
            get { return _factorNumeratorPart; }
            set
            {
                _factorNumeratorPart = value;
            }
        }

        public decimal FactorDenominatorPart
        {
            get { return _factorDenominatorPart; }
            set
            {
                // Zero is replaced by one, so every division in this class has a nonzero
                // denominator.
                _factorDenominatorPart = value == Decimal.Zero ? Decimal.One : value;
            }
        }

        public int IntegerPart
        {
            // The cast truncates, so 7/3 gives 2.
            get { return (int)(FactorNumeratorPart / FactorDenominatorPart); }
            set
            {
                // Uses the current denominator, so with a denominator of 3, setting 2 makes the
                // numerator 6.
                FactorNumeratorPart = value * FactorDenominatorPart;
            }
        }

        public void AddIntegerPart(int integer)
        {
            FactorNumeratorPart += integer * FactorDenominatorPart;
        }

        public decimal ToDecimal()
        {
            return FactorNumeratorPart / FactorDenominatorPart;
        }

        public static TripFactor operator +(TripFactor first, TripFactor second)
        {
            // With equal denominators the numerators are added and the result is not reduced, so
            // 1/2 plus 1/2 gives 2/2.
            if (first.FactorDenominatorPart == second.FactorDenominatorPart)
                return new TripFactor
                {
                    FactorNumeratorPart = first.FactorNumeratorPart + second.FactorNumeratorPart,
                    FactorDenominatorPart = first.FactorDenominatorPart
                };

            // Otherwise the fractions are cross-multiplied and the result is reduced: 1/2 plus 1/6
            // gives 8/12, which reduces to 2/3.
            var newFactor = new TripFactor
            {
                FactorNumeratorPart = first.FactorNumeratorPart * second.FactorDenominatorPart + second.FactorNumeratorPart * first.FactorDenominatorPart,
                FactorDenominatorPart = first.FactorDenominatorPart * second.FactorDenominatorPart
            };
            newFactor.Reduce();
            return newFactor;
        }

        public static decimal operator *(decimal number, TripFactor fraction)
        {
            // Multiplies before dividing, so 90 times 5/2 computes 450 / 2 = 225.
            return (number * fraction.FactorNumeratorPart) / fraction.FactorDenominatorPart;
        }

        public TripFactor FractionalPart
        {
            // Gives the remainder over the same denominator, so 7/3 gives 1/3.
            get { return new TripFactor { FactorNumeratorPart = FactorNumeratorPart % FactorDenominatorPart, FactorDenominatorPart = FactorDenominatorPart }; }
        }

        public TripFactor IntegerFactor
        {
            get { return new TripFactor { FactorNumeratorPart = this.IntegerPart, FactorDenominatorPart = decimal.One }; }
        }

        public override string ToString()
        {
            return ToStringWithLeadingZero(false);
        }

        /// <summary>
        /// Writes the whole part, a space and the remaining fraction. For example, 7/3 gives "2
        /// 1/3", 6/3 gives "2", and 1/3 gives "1/3", or "0 1/3" when a leading zero is requested.
        /// </summary>
        public string ToStringWithLeadingZero(bool addLeadingZero)
        {
            if (this.FactorNumeratorPart == Decimal.Zero)
                return "0";
            var result = String.Empty;
            if (this.FactorNumeratorPart >= this.FactorDenominatorPart)
            {
                result = this.IntegerPart.ToString();
            }
            if (this.FractionalPart.FactorNumeratorPart != Decimal.Zero)
            {
                if (result.Length > 0)
                {
                    result += " ";
                }
                else if (addLeadingZero)
                {
                    result = "0 ";
                }

                result += this.FractionalPart.FactorNumeratorPart.ToString("0") + "/" + this.FactorDenominatorPart.ToString("0");
            }
            return result;
        }

        public TripFactor Copy()
        {
            // The memberwise copy is independent because both fields are decimals.
            return (TripFactor)MemberwiseClone();
        }

        public static TripFactor CreateAwayFactor(TimeSpan tripDuration)
        {
            var factor = new TripFactor();

            // The TrimDays value picks the fraction: above 0 and up to 8 hours gives 1/3, above 8
            // and up to 12 gives 1/2, above 12 gives 1/1, and anything else leaves the factor at
            // 0/1.
            if ((tripDuration.TrimDays() <= TimeSpan.FromHours(8)) && (tripDuration.TrimDays() > TimeSpan.FromHours(0)))
            {
                factor.FactorNumeratorPart = Decimal.One;
                factor.FactorDenominatorPart = 3m;
            }
            else if ((tripDuration.TrimDays() > TimeSpan.FromHours(8)) && (tripDuration.TrimDays() <= TimeSpan.FromHours(12)))
            {
                factor.FactorNumeratorPart = Decimal.One;
                factor.FactorDenominatorPart = 2m;
            }
            else if (tripDuration.TrimDays() > TimeSpan.FromHours(12))
            {
                factor.FactorNumeratorPart = Decimal.One;
                factor.FactorDenominatorPart = Decimal.One;
            }
            // Whole days are added on top, so 2 days with a TrimDays value of 10 hours give 1/2 +
            // 2 = 5/2.
            factor.AddIntegerPart(tripDuration.Days);
            return factor;
        }

        /// <summary>
        /// Divides both parts by their greatest common divisor, found with the Euclidean algorithm
        /// on the larger and smaller part. For 8/12 the remainders run 4 then 0, so both parts are
        /// divided by 4. A zero numerator is left unchanged.
        /// </summary>
        private void Reduce()
        {
            decimal a;
            decimal b;

            if (this.FactorNumeratorPart == Decimal.Zero)
                return;

            if (this.FactorNumeratorPart > this.FactorDenominatorPart)
            {
                a = this.FactorNumeratorPart;
                b = this.FactorDenominatorPart;
            }
            else
            {
                a = this.FactorDenominatorPart;
                b = this.FactorNumeratorPart;
            }
            decimal remainder;
            while ((remainder = a % b) != Decimal.Zero)
            {
                if (remainder == b)
                    break;

                a = b;
                b = remainder;
            }

            if (remainder == b)
                return;

            this.FactorNumeratorPart /= b;
            this.FactorDenominatorPart /= b;
        }
    }
}
