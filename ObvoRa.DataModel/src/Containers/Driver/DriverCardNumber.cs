/*
 * Wraps a card number string and its issuing nation code so that two card numbers can be compared
 * by a derived identity rather than the raw text. ValueUnique yields that identity: for nation
 * code 40 or 0, an embedded 11-character segment that IsValidPesel accepts; otherwise the whole
 * Value. Equals and GetHashCode both use ValueUnique, so they stay consistent. IsWorkshopCard
 * reuses the same segment check before it reads the first digit.
 */
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.TALBEZOFileReader.FileStructure.Structures;
using System;

namespace ObvoRa.DataModel.Containers.Driver
{
    public class DriverCardNumber : IUniqueId<DriverCardNumber>, IEquatable<DriverCardNumber>
    {
        public static readonly int CardNumberDigitCount = 16;
        private const int WorkshopCardFirstDigit = 2;
        private const int PolandNationCode = 40;
        private readonly int _cardIssuingNationCode;
        public int CardIssuingNationCode => _cardIssuingNationCode;
        /// <summary>
        /// The identity segment starts after SkipDigitCount characters and spans UniqueDigitCount,
        /// so it covers indexes 1 to 11.
        /// </summary>
        public readonly int SkipDigitCount = 1;
        public readonly int UniqueDigitCount = 11;

        public DriverCardNumber(FullCardNumber cardNumber)
        {
            _cardIssuingNationCode = cardNumber.cardIssuingMemberState.NationCode;
            Value = cardNumber.cardNumber.ToString();
        }

        public DriverCardNumber(FullCardNumberAndGeneration cardNumber)
        {
            _cardIssuingNationCode = cardNumber.cardIssuingMemberState.NationCode;
            Value = cardNumber.cardNumber.ToString();
        }

        public DriverCardNumber(string cardNumber, int cardIssuingNationCode)
        {
            _cardIssuingNationCode = cardIssuingNationCode;
            Value = cardNumber;
        }

        public string Value { get; set; }

        public string ValueUnique
        {
            get
            {
                if (string.IsNullOrEmpty(Value))
                {
                    return string.Empty;
                }

                // Values starting with "UAD", values shorter than 12 characters, and nation codes
                // other than 40 or 0 keep the full Value. An unset code of 0 is handled like 40.
                if (Value.StartsWith("UAD") ||
                    Value.Length < UniqueDigitCount + SkipDigitCount ||
                    _cardIssuingNationCode != PolandNationCode && _cardIssuingNationCode != 0)
                {
                    return Value;
                }

                // For Value "112345678901X" with nation 40, identity is "12345678901". It is
                // returned only if IsValidPesel accepts it.
                string identity = Value.Substring(SkipDigitCount, UniqueDigitCount);

                if (!PeselHelper.IsValidPesel(identity))
                {
                    return Value;
                }

                return identity;
            }
        }

        public bool IsWorkshopCard
        {
            get
            {
                var value = Value ?? string.Empty;

                // The length must exceed 11 so that the slice from index 1 fits. The first-digit
                // test runs only after the slice passes IsValidPesel.
                if (string.IsNullOrWhiteSpace(value) ||
                    value.Length <= UniqueDigitCount ||
                    !PeselHelper.IsValidPesel(value.Substring(SkipDigitCount, UniqueDigitCount)) ||
                    !char.IsDigit(value[0]))
                {
                    return false;
                }

                return Convert.ToInt32(value[0].ToString()) == WorkshopCardFirstDigit;
            }
        }

        public bool EqualsId(DriverCardNumber other)
        {
            return Equals(other);
        }

        public bool Equals(DriverCardNumber other)
        {
            // Cards from different nations can compare equal when both fall back to the same full
            // Value.
            return other != null && ValueUnique == other.ValueUnique;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DriverCardNumber);
        }

        public override int GetHashCode()
        {
            return ValueUnique.GetHashCode();
        }
    }
}
