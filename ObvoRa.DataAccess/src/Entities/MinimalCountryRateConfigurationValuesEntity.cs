/*
 * Holds one dated value of a minimal rate configuration, with its rate type, optional currency,
 * and the driver qualification and work-year bracket it applies to. The two SQL builders render
 * the value as a T-SQL script. The script finds the parent configuration by subquery, either the
 * country-less one for an exchange rate type or the one for a country's NationId. It inserts a row
 * only when that configuration exists and no row with the same date and bracket is already there.
 * Equals and GetHashCode use the same set of scalar properties, so equal instances hash alike.
 */
using System;
using System.Globalization;

namespace ObvoRa.DataAccess.Entities
{
    public class MinimalCountryRateConfigurationValuesEntity : EntityDefaultFieldsWithCustomerId, IEquatable<MinimalCountryRateConfigurationValuesEntity>
    {
        #region Properties

        public long MinimalCountryRateConfigurationValuesEntityId { get; set; }

        public DateTime DateFrom { get; set; }

        public decimal RateValue { get; set; }

        public MinimalCountryRateType RateType { get; set; }

        /// <summary>
        /// RateCurrencyId is the nullable key behind RateCurrency; ToUpdateSql writes a missing
        /// value as the SQL literal Null rather than a number.
        /// </summary>
        public int? RateCurrencyId { get; set; }

        public virtual CurrencyDictionaryEntity RateCurrency { get; set; }

        public long MinimalCountryRateConfigurationEntityId { get; set; }

        /// <summary>
        /// A null DriverQualifications makes ToUpdateSql pick its first script, which neither
        /// inserts this column nor filters on it in the duplicate check.
        /// </summary>
        public int? DriverQualifications { get; set; }

        public int DriverWorkYears { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Builds a script for the configuration whose CountryId is null and whose ExchangeRateType
        /// equals the given enum's integer value. The IF needs that subquery to yield a positive
        /// id; when no such configuration exists it yields NULL, the comparison is not true and
        /// nothing is inserted. The subqueries expect at most one matching configuration. The
        /// duplicate check matches only null-currency rows on DateFrom, so running the script twice
        /// for the same date inserts once. The inserted row always has null currency and
        /// qualifications, zero work years and CustomerId 0.
        /// </summary>
        public string ToUpdatePolishSql(MinimalCountryRateConfigurationEntity.ExchangeRateTypes exchangeRateType)
        {
            // Placeholders {0}, {2} and {6} all take the exchange rate type, and {1} and {3} take
            // the date, so the check and the insert refer to the same configuration and day.
            // RateValue is written with the invariant culture so the decimal separator is always a
            // dot; for example 1234.56789 becomes 1234.5679 and 12.5 becomes 12.5000.
            return string.Format(
                @"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId Is Null And ExchangeRateType = {0}) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
            WHERE RateCurrencyId Is Null AND
                DateFrom = '{1}' AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId Is Null And ExchangeRateType = {2})) = 0
            BEGIN
                INSERT INTO MinimalCountryRateConfigurationValuesEntities
            (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, CustomerId, MinimalCountryRateConfigurationEntityId)
            VALUES ('{3}', {4}, {5}, Null, Null, 0, 0,
                (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId Is Null And ExchangeRateType = {6}))
            END",
                (int)exchangeRateType,
                DateFrom.ToString("yyyy-MM-dd"),
                (int)exchangeRateType,
                DateFrom.ToString("yyyy-MM-dd"),
                RateValue.ToString("0.0000", CultureInfo.InvariantCulture),
                (int)RateType,
                (int)exchangeRateType);
        }

        /// <summary>
        /// Builds the same guarded insert for the configuration attached to the country whose
        /// NationId is countryNationId, resolved through CountryDictionaryEntities inside every
        /// subquery. Unlike the Polish variant, it writes this entity's RateCurrencyId and
        /// DriverWorkYears, still with CustomerId 0. Its duplicate check uses DateFrom and
        /// DriverWorkYears, plus DriverQualifications when that has a value.
        /// </summary>
        public string ToUpdateSql(int countryNationId)
        {
            // With null qualifications, any existing row for the same date and work years blocks
            // the insert whatever its qualifications; for example, with DriverWorkYears 5, any
            // same-dated row with 5 work years counts as a duplicate.
            return
                DriverQualifications == null ?
                string.Format(
                    @"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = {0})) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
            WHERE DateFrom = '{1}' AND
                DriverWorkYears = {2} AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = {3}))) = 0
            BEGIN
                INSERT INTO MinimalCountryRateConfigurationValuesEntities
            (DateFrom, RateValue, RateType, RateCurrencyId, DriverWorkYears, CustomerId, MinimalCountryRateConfigurationEntityId)
            VALUES ('{4}', {5}, {6}, {7}, {8}, 0,
                (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = {9})))
            END",
                    countryNationId,
                    DateFrom.ToString("yyyy-MM-dd"),
                    DriverWorkYears,
                    countryNationId,
                    DateFrom.ToString("yyyy-MM-dd"),
                    RateValue.ToString("0.0000", CultureInfo.InvariantCulture),
                    (int)RateType,
                    RateCurrencyId.HasValue ? RateCurrencyId.Value.ToString(CultureInfo.InvariantCulture) : "Null",
                    DriverWorkYears,
                    countryNationId) :
                string.Format(
                    @"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = {0})) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
            WHERE DateFrom = '{1}' AND
                DriverQualifications = {2} AND
                DriverWorkYears = {3} AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = {4}))) = 0
            BEGIN
                INSERT INTO MinimalCountryRateConfigurationValuesEntities
            (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, CustomerId, MinimalCountryRateConfigurationEntityId)
            VALUES ('{5}', {6}, {7}, {8}, {9}, {10}, 0,
                (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = {11})))
            END",
                    countryNationId,
                    DateFrom.ToString("yyyy-MM-dd"),
                    DriverQualifications ?? -1,
                    DriverWorkYears,
                    countryNationId,
                    DateFrom.ToString("yyyy-MM-dd"),
                    RateValue.ToString("0.0000", CultureInfo.InvariantCulture),
                    (int)RateType,
                    RateCurrencyId.HasValue ? RateCurrencyId.Value.ToString(CultureInfo.InvariantCulture) : "Null",
                    DriverQualifications ?? -1,
                    DriverWorkYears,
                    countryNationId);
        }

        #endregion

        #region Equatable

        /// <summary>
        /// Compares the key, the parent key and every scalar column declared here; inherited
        /// members and the RateCurrency navigation are not compared. RateValue uses decimal
        /// equality, so 1.5 and 1.50 match, and the nullable ints match when both are null.
        /// </summary>
        public bool Equals(MinimalCountryRateConfigurationValuesEntity other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            return MinimalCountryRateConfigurationValuesEntityId == other.MinimalCountryRateConfigurationValuesEntityId
                   && DateFrom.Equals(other.DateFrom) && RateValue == other.RateValue && RateType == other.RateType
                   && RateCurrencyId == other.RateCurrencyId && MinimalCountryRateConfigurationEntityId == other.MinimalCountryRateConfigurationEntityId
                   && DriverQualifications == other.DriverQualifications && DriverWorkYears == other.DriverWorkYears;
        }

        /// <summary>
        /// The exact runtime type check means a derived-type instance never equals an instance of
        /// this type, even with identical values, before the typed overload is used.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((MinimalCountryRateConfigurationValuesEntity)obj);
        }

        /// <summary>
        /// Folds the same properties Equals compares, multiplying by 397 and XOR-ing each in turn.
        /// Unchecked lets the multiplications wrap instead of throwing under checked arithmetic.
        /// Null nullable values contribute 0, and the long ids are reduced to an int through their
        /// own GetHashCode.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = MinimalCountryRateConfigurationValuesEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ DateFrom.GetHashCode();
                hashCode = (hashCode * 397) ^ RateValue.GetHashCode();
                hashCode = (hashCode * 397) ^ (int)RateType;
                hashCode = (hashCode * 397) ^ RateCurrencyId.GetHashCode();
                hashCode = (hashCode * 397) ^ MinimalCountryRateConfigurationEntityId.GetHashCode();
                hashCode = (hashCode * 397) ^ DriverQualifications.GetHashCode();
                hashCode = (hashCode * 397) ^ DriverWorkYears;

                return hashCode;
            }
        }

        #endregion
    }
}
