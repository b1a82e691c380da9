/*
 * A currency dictionary entry whose equality and hash code use Id alone. Its members are plain
 * auto-properties, so even though it derives from PropertyChangedBase it raises no notifications.
 */
using Caliburn.Micro;
using ObvoRa.DataModel.Dictionaries;
using System;

namespace ObvoRa.DataModel.Containers.Dictionaries
{
    public class CurrencyCode : PropertyChangedBase, IDictionaryItemBase, IEquatable<CurrencyCode>
    {
        /// <summary>
        /// Fixed code strings for four currencies, for comparing against Code. They are not tied to
        /// any Id.
        /// </summary>
        public const string Pln = "PLN";
        public const string Eur = "EUR";
        public const string Nok = "NOK";
        public const string Dkk = "DKK";

        public int Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public int DisplayOrderPriority { get; set; }
        public bool IsExchangeable { get; set; }

        public bool Equals(CurrencyCode other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return Id == other.Id;
        }

        public override bool Equals(object obj)
        {
            var compareTo = obj as CurrencyCode;

            return !ReferenceEquals(compareTo, null) && Id == compareTo.Id;
        }

        public override int GetHashCode()
        {
            // GetHashCode uses Id only, so equal instances hash the same.
            return Id.GetHashCode();
        }
    }
}
