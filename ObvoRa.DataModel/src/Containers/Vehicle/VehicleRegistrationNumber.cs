/*
 * Holds a vehicle registration number in a normalized form, used for equality and hashing, next to
 * the raw input and an optional display alias. Both constructors send the input through
 * SetNormalize, which sets the normalized and raw values together. An empty alias makes
 * AliasOfRegistrationNumber return the raw value instead. Two instances whose raw spellings differ
 * but normalize to the same string are equal.
 */
using System;
using Caliburn.Micro;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Containers.Vehicle {
    public class VehicleRegistrationNumber : PropertyChangedBase, IUniqueId<VehicleRegistrationNumber>, IEquatable<VehicleRegistrationNumber> {
        private string _aliasOfRegistrationNumber;

        public VehicleRegistrationNumber(string registrationNumber, string notNormalizedRegistrationNumber, string registrationNumberAlias) {
            // A null or empty raw argument falls back to registrationNumber, so ("AB123", "",
            // null) normalizes "AB123".
            var notNormalizedValue = String.IsNullOrEmpty(notNormalizedRegistrationNumber) ? registrationNumber : notNormalizedRegistrationNumber;
            SetNormalize(notNormalizedValue);
            _aliasOfRegistrationNumber = registrationNumberAlias;
        }

        public VehicleRegistrationNumber(string registrationNumber, string registrationNumberAlias = null) {
            SetNormalize(registrationNumber);
            _aliasOfRegistrationNumber = registrationNumberAlias;
        }

        public string Value { get; private set; }

        public string NotNormalizedValue { get; private set; }

        public string AliasOfRegistrationNumber {
            get {
                return IsAliasOfRegistrationNumberSet ? _aliasOfRegistrationNumber : NotNormalizedValue;
            }
            set {
                _aliasOfRegistrationNumber = value;
                NotifyOfPropertyChange(() => AliasOfRegistrationNumber);
            }
        }

        public bool IsAliasOfRegistrationNumberSet {
            get { return !String.IsNullOrEmpty(_aliasOfRegistrationNumber); }
        }

        public void SetNormalize(string notNormalizedRegistrationNumber) {
            // Null input skips the normalizer and leaves both values null.
            if (notNormalizedRegistrationNumber == null) {
                Value = null;
                NotNormalizedValue = null;
            } else {
                Value = VehicleRegistrationNumberNormalizator.Normalize(notNormalizedRegistrationNumber);
                NotNormalizedValue = notNormalizedRegistrationNumber;
            }
        }

        public bool EqualsId(VehicleRegistrationNumber other) {
            return Equals(other);
        }

        public bool Equals(VehicleRegistrationNumber other) {
            if ((object)other == null) return false;
            return Value == other.Value;
        }

        public override bool Equals(object obj) => Equals(obj as VehicleRegistrationNumber);

        public override int GetHashCode() {
            // A null Value hashes to 0, which matches Equals treating two null-valued instances as
            // equal.
            return Value == null ? 0 : Value.GetHashCode();
        }
    }
}
