/*
 * A country dictionary entry that notifies Caliburn.Micro bindings when its editable properties
 * change, and whose equality and hash code rest on Id alone. NationId links it to
 * NationalityCodesConverter, which supplies the symbol, the three-letter code and the English name
 * used by TachographCountryCode and IsMatchedWithPattern.
 */
using Caliburn.Micro;
using ObvoRa.DataModel.Converters.NationalCodes;
using ObvoRa.DataModel.Dictionaries;
using System;
using System.Linq;

namespace ObvoRa.DataModel.Containers.Dictionaries
{
    public class Country : PropertyChangedBase, IDictionaryItemBase, IEquatable<Country>
    {
        private string _name;
        private string _code;
        private string _alias;
        private CurrencyCode _currency;
        private bool _isPriorityCountry;

        /// <summary>
        /// The only key for equality and hashing: two instances with the same Id are equal even if
        /// their Name or Code differ.
        /// </summary>
        public int Id { get; set; }
        public int NationId { get; set; }
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                NotifyOfPropertyChange(() => Name);
            }
        }
        public string Code
        {
            get => _code;
            set
            {
                _code = value;
                NotifyOfPropertyChange(() => Code);

            }
        }

        /// <summary>
        /// Uses the converter's symbol for NationId and falls back to Code when the converter
        /// returns null, empty text, "UNK" or "WLD". The value is recomputed on every read and
        /// raises no notification.
        /// </summary>
        public string TachographCountryCode
        {
            get
            {
                var code = NationalityCodesConverter.GetSymbolFromCode(NationId);
                if (string.IsNullOrEmpty(code) || code == "UNK" || code == "WLD")
                {
                    return Code;
                }

                return code;
            }
        }

        public string Alias
        {
            get => _alias;
            set
            {
                _alias = value;
                NotifyOfPropertyChange(() => Alias);
            }
        }

        public CurrencyCode Currency
        {
            get => _currency;
            set
            {
                _currency = value;
                NotifyOfPropertyChange(() => Currency);
            }
        }

        public bool IsPriorityCountry
        {
            get => _isPriorityCountry;
            set
            {
                _isPriorityCountry = value;
                NotifyOfPropertyChange(() => IsPriorityCountry);
            }
        }

        public bool Homeland { get; set; }

        public bool Equals(Country other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return Id == other.Id;
        }

        public override bool Equals(object obj)
        {
            var compareTo = obj as Country;

            return !ReferenceEquals(compareTo, null) && Id == compareTo.Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Checks the pattern against each candidate in turn and returns true at the first match:
        /// Name, each Alias entry, Code, and then the converter's symbol, three-letter code and
        /// English name, all ignoring case. A null or whitespace pattern returns false.
        /// </summary>
        public bool IsMatchedWithPattern(string countryPattern)
        {
            if (string.IsNullOrWhiteSpace(countryPattern))
            {
                return false;
            }
            // The pattern is lowercased but not trimmed, so leading or trailing spaces in it
            // prevent a match.
            countryPattern = countryPattern.ToLower();
            if (Name != null && Name.ToLower() == countryPattern)
            {
                return true;
            }

            // Each comma-separated alias is trimmed before comparing. Alias "Niemcy, Deutschland"
            // matches the pattern "DEUTSCHLAND" through its second entry.
            var aliasSplitted = Alias?.Split(',');
            if (!ReferenceEquals(aliasSplitted, null) && aliasSplitted.Any(splittedValue => splittedValue.Trim().ToLower() == countryPattern))
            {
                return true;
            }

            if (Code != null && Code.ToLower() == countryPattern)
            {
                return true;
            }

            if (string.Equals(NationalityCodesConverter.GetSymbolFromCode(NationId), countryPattern, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (string.Equals(NationalityCodesConverter.Get3LettersCountryCode(NationId), countryPattern, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (string.Equals(NationalityCodesConverter.GetEnglishName(NationId), countryPattern, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return false;
        }
    }
}
