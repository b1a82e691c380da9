/*
 * Stores one additional amount for a country's minimal rate configuration: an optional start date,
 * a value, its currency, and the owning configuration's key. Besides value equality and hashing
 * over those five scalar fields, ToUpdateSql renders the row as a standalone T-SQL script. The
 * script finds the configuration through the country's nation id instead of the stored
 * configuration key. It inserts the addition only when that configuration exists and no addition
 * with the same currency and start date is already present; otherwise it does nothing.
 */
namespace ObvoRa.DataAccess.Entities
{
    using System;
    using System.Collections.Concurrent;
    using System.Globalization;

    public class MinimalCountryRateConfigurationCountryAdditionEntity : EntityDefaultFields,
                                                                        IEquatable<MinimalCountryRateConfigurationCountryAdditionEntity>
    {
        public long MinimalCountryRateConfigurationCountryAdditionEntityId { get; set; }

        /// <summary>
        /// Null means the addition has no start date; ToUpdateSql builds a separate script for that
        /// case.
        /// </summary>
        public DateTime? DateFrom { get; set; }

        public decimal AdditionValue { get; set; }

        public int AdditionCurrencyId { get; set; }

        public virtual CurrencyDictionaryEntity AdditionCurrency { get; set; }

        public long MinimalCountryRateConfigurationEntityId { get; set; }

        /// <summary>
        /// Metoda generuje polecenie usatwiająca dodatki do stawki dla kraju (że kraju alias Miejsca Wykonywania Pracy)
        /// </summary>
        public string ToUpdateSql(int countryNationId)
        {
            // The null case needs its own script because an SQL comparison "DateFrom = NULL" never
            // matches. This branch tests DateFrom IS NULL and inserts a NULL date instead.
            if (this.DateFrom == null)
            {
                // Placeholders {0}, {2} and {5} all take countryNationId, and {1} and {4} take the
                // currency id. The first condition requires the configuration id found for that
                // nation to be greater than 0, and the second requires that no matching addition
                // exists, so running the script a second time inserts nothing. AdditionValue is
                // written with invariant culture and four decimals, so 12.5 becomes 12.5000 with a
                // period separator regardless of thread culture.
                return string.Format(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = {0})) > 0 AND 
                        (SELECT COUNT(0) FROM MinimalCountryRateConfigurationCountryAdditionEntities 
                    WHERE AdditionCurrencyId = {1} AND
                        DateFrom IS NULL AND
                        MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = {2}))) = 0
                    BEGIN
                        INSERT INTO MinimalCountryRateConfigurationCountryAdditionEntities
                    (DateFrom, AdditionValue, AdditionCurrencyId, MinimalCountryRateConfigurationEntityId)
                    VALUES (NULL, {3}, {4},
                        (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = {5})))
                    END",
                    countryNationId,
                    this.AdditionCurrencyId,
                    countryNationId,
                    this.AdditionValue.ToString("0.0000", CultureInfo.InvariantCulture),
                    this.AdditionCurrencyId,
                    countryNationId);
            }
            else
            {
                // Same script with the date written as a quoted four-digit-year, month, day
                // literal, used in both the existence check and the insert. Only the day part of
                // DateFrom reaches the SQL, so two additions whose start times differ only in time
                // of day are treated as the same row.
                return string.Format(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = {0})) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationCountryAdditionEntities 
            WHERE AdditionCurrencyId = {1} AND
                DateFrom = '{2}' AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = {3}))) = 0
            BEGIN
                INSERT INTO MinimalCountryRateConfigurationCountryAdditionEntities
            (DateFrom, AdditionValue, AdditionCurrencyId, MinimalCountryRateConfigurationEntityId)
            VALUES ('{4}', {5}, {6},
                (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = {7})))
            END",
                   countryNationId,
                   this.AdditionCurrencyId,
                   this.DateFrom.Value.ToString("yyyy-MM-dd"),
                   countryNationId,
                   this.DateFrom.Value.ToString("yyyy-MM-dd"),
                   this.AdditionValue.ToString("0.0000", CultureInfo.InvariantCulture),
                   this.AdditionCurrencyId,
                   countryNationId);
            }
        }

        public bool Equals(MinimalCountryRateConfigurationCountryAdditionEntity other)
        {
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Compares the key, start date, value, currency and configuration key. Decimal ==
            // compares numeric value, so 1.5 and 1.50 are equal.
            return this.MinimalCountryRateConfigurationCountryAdditionEntityId == other.MinimalCountryRateConfigurationCountryAdditionEntityId
                   && this.DateFrom.Equals(other.DateFrom) && this.AdditionValue == other.AdditionValue
                   && this.AdditionCurrencyId == other.AdditionCurrencyId
                   && this.MinimalCountryRateConfigurationEntityId == other.MinimalCountryRateConfigurationEntityId;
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

            // Exact runtime type match is required, so derived-type instances never compare equal
            // through this overload.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return this.Equals((MinimalCountryRateConfigurationCountryAdditionEntity)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Folds in the same five fields as Equals with multiply-by-397 and XOR. Decimal
                // hashing agrees with ==, so 1.5 and 1.50 also share a hash, and an empty DateFrom
                // contributes 0.
                var hashCode = this.MinimalCountryRateConfigurationCountryAdditionEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ this.DateFrom.GetHashCode();
                hashCode = (hashCode * 397) ^ this.AdditionValue.GetHashCode();
                hashCode = (hashCode * 397) ^ this.AdditionCurrencyId;
                hashCode = (hashCode * 397) ^ this.MinimalCountryRateConfigurationEntityId.GetHashCode();
                return hashCode;
            }
        }
    }
}
