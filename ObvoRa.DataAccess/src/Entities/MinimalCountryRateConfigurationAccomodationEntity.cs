/*
 * Holds one dated accommodation rate of a country's minimal rate configuration, and can render
 * itself as a T-SQL batch that inserts it. The batch finds the parent configuration through the
 * country's NationId, not through the MinimalCountryRateConfigurationEntityId value held here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;

using ObvoRa.Localization;

namespace ObvoRa.DataAccess.Entities
{
    public class MinimalCountryRateConfigurationAccomodationEntity
    {
        public Int64 MinimalCountryRateConfigurationAccomodationEntityId { get; set; }
        public DateTime? DateFrom { get; set; }
        public decimal AccomodationValue { get; set; }


        public MinimalCountryAccomodationType AccomodationType { get; set; }

        public Int32 AccomodationCurrencyId { get; set; }
        public virtual CurrencyDictionaryEntity AccomodationCurrency { get; set; }

        public Int64 MinimalCountryRateConfigurationEntityId { get; set; }

        /// <summary>
        /// The batch inserts only when the country's parent configuration id is above zero and no
        /// accommodation row under that parent has the same DateFrom. If no parent exists, the
        /// subquery yields NULL, the comparison is not true and nothing is inserted.
        /// </summary>
        public string ToUpdateSql(int countryNationId)
        {
            string strPattern = @"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = {0})) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationAccomodationEntities 
            WHERE DateFrom {1} AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = {2}))) = 0
            BEGIN
                INSERT INTO MinimalCountryRateConfigurationAccomodationEntities
            (DateFrom, AccomodationValue, AccomodationType, AccomodationCurrencyId, MinimalCountryRateConfigurationEntityId)
            VALUES ({3}, {4}, {5}, {6}, 
                (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = {7})))
            END";

            // countryNationId fills {0}, {2} and {7}. For DateFrom 2020-03-01 the check becomes "=
            // '2020-03-01'" and the value becomes '2020-03-01'. For null they become "IS NULL" and
            // NULL. Invariant culture keeps a dot separator, so 12.5 becomes 12.5000.
            return string.Format(strPattern, 
                countryNationId,
                DateFrom == null ? "IS NULL" : "= '" + DateFrom.GetValueOrDefault().ToString("yyyy-MM-dd") + "'", 
                countryNationId,
                DateFrom == null ? "NULL" : "'" + DateFrom.GetValueOrDefault().ToString("yyyy-MM-dd") + "'", 
                AccomodationValue.ToString("0.0000", CultureInfo.InvariantCulture),
                (int)AccomodationType,
                AccomodationCurrencyId,
                countryNationId);
        }
    }
}
