/*
 * Stores one dated minimal allowance amount, type and currency under a country configuration, and
 * can render itself as a T-SQL insert script. ToUpdateSql finds the configuration through the
 * country's nation id rather than the stored configuration id. It guards the insert so that a
 * second run with the same DateFrom adds nothing.
 */
using System;
using System.Globalization;

namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// A minimal daily allowance of a country configuration, valid from DateFrom.
    /// </summary>
    public class MinimalCountryRateConfigurationAllowanceEntity : EntityDefaultFieldsWithCustomerId, IEquatable<MinimalCountryRateConfigurationAllowanceEntity>
    {
        public long MinimalCountryRateConfigurationAllowanceEntityId { get; set; }
        public DateTime? DateFrom { get; set; }
        public decimal AllowanceValue { get; set; }
        public MinimalCountryAllowanceType AllowanceType { get; set; }
        public int AllowanceCurrencyId { get; set; }
        public virtual CurrencyDictionaryEntity AllowanceCurrency { get; set; }
        public long MinimalCountryRateConfigurationEntityId { get; set; }


        /// <summary>
        /// Builds a T-SQL script that inserts this allowance under the configuration of the country
        /// with the given nation id, unless one with the same DateFrom is already there.
        /// </summary>
        public string ToUpdateSql(int countryNationId)
        {
            // {0} appears in three identical subqueries. If no country has that nation id, the
            // subquery yields NULL, NULL > 0 is not true, and nothing is inserted. More than one
            // matching country or configuration makes SQL Server raise a subquery error. The key
            // column is not in the insert list.
            string strPattern = @"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = {0})) > 0 AND
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationAllowanceEntities
            WHERE DateFrom {1} AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = {0}))) = 0
            BEGIN
                INSERT INTO MinimalCountryRateConfigurationAllowanceEntities
            (DateFrom, AllowanceValue, AllowanceType, AllowanceCurrencyId, MinimalCountryRateConfigurationEntityId)
            VALUES ({2}, {3}, {4}, {5},
                (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = {0})))
            END";

            // {1} must be IS NULL for a missing DateFrom because = NULL never matches in SQL; {2}
            // writes only the date part, so the time of day is dropped.
            return string.Format(strPattern,
                countryNationId,
                DateFrom == null ? "IS NULL" : "= '" + DateFrom.Value.ToString("yyyy-MM-dd") + "'",
                DateFrom == null ? "NULL" : "'" + DateFrom.Value.ToString("yyyy-MM-dd") + "'",
                AllowanceValue.ToString("0.0000", CultureInfo.InvariantCulture),
                (int)AllowanceType,
                AllowanceCurrencyId);
        }
        public bool Equals(MinimalCountryRateConfigurationAllowanceEntity other)
        {
            return other != null && MinimalCountryRateConfigurationAllowanceEntityId == other.MinimalCountryRateConfigurationAllowanceEntityId && DateFrom == other.DateFrom && AllowanceValue == other.AllowanceValue && AllowanceType == other.AllowanceType && AllowanceCurrencyId == other.AllowanceCurrencyId && MinimalCountryRateConfigurationEntityId == other.MinimalCountryRateConfigurationEntityId;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType() && Equals((MinimalCountryRateConfigurationAllowanceEntity)obj);
        }

        public override int GetHashCode()
        {
            return MinimalCountryRateConfigurationAllowanceEntityId.GetHashCode();
        }
    }
}
