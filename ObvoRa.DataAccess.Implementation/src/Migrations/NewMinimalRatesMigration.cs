/*
 * Seeds minimal-rate rows with raw SQL into the allowance, accommodation and values tables that
 * belong to MinimalCountryRateConfigurationEntities. Each Sql call first finds the parent
 * configuration row, either through the country whose NationId matches or as the row with no
 * country and a given ExchangeRateType. It inserts only when that parent exists and no row with
 * the same key is already present. Because of these guards, running Up against a database that
 * already holds these rows adds nothing. Down is empty, so rolling back leaves the inserted rows
 * in place.
 */
using System.Data.Entity.Migrations;
using ObvoRa.DataAccess.Implementation;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public partial class NewMinimalRatesMigration : DbMigration
    {
        /// <summary>
        /// The statements run one after another, and none of them depends on another's insert. Each
        /// one finds the parent id through a nested lookup: NationId in CountryDictionaryEntities
        /// gives CountryDictionaryEntityId, which is matched against the configuration's CountryId.
        /// The same subquery is repeated in the guard and in the VALUES list instead of being kept
        /// in a variable.
        /// </summary>
        public override void Up()
        {
			// Inserts one allowance row with value 251, type 1 and currency id 2 for the NationId
			// 13 configuration. If no configuration row exists, the id subquery yields NULL, the
			// comparison "> 0" is unknown and the IF body is skipped. SQL Server raises an error
			// when a scalar subquery returns more than one row, so this assumes one configuration
			// per country. The duplicate check matches only currency, DateFrom and parent id, not
			// AllowanceValue, so an existing row with a different value also stops the insert.
			Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 13)) > 0 AND
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationAllowanceEntities 
                WHERE AllowanceCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 13))) = 0
                BEGIN
                    INSERT INTO MinimalCountryRateConfigurationAllowanceEntities
                    (DateFrom, AllowanceValue, AllowanceType, AllowanceCurrencyId, MinimalCountryRateConfigurationEntityId)
                    VALUES('2019-01-01', 251, 1, 2,
                      (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 13)))
                END");

			// Uses the same guarded pattern for the accommodation table. The parent must exist,
			// and no row with currency id 2, the same DateFrom and this parent may already be
			// present; if both hold, the insert writes AccomodationValue 231 with AccomodationType
			// 1.
			Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 13)) > 0 AND
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationAccomodationEntities 
                WHERE AccomodationCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 13))) = 0
                BEGIN
                    INSERT INTO MinimalCountryRateConfigurationAccomodationEntities
                    (DateFrom, AccomodationValue, AccomodationType, AccomodationCurrencyId, MinimalCountryRateConfigurationEntityId)
                    VALUES('2019-01-01', 231, 1, 2,
                      (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 13)))
                END");

			// Adds a values row for NationId 13 with RateType 0 and RateValue 9.19.
			// DriverQualifications is neither inserted nor checked, so the column takes whatever
			// default the table defines. Any existing row for this parent, currency 2 and DateFrom
			// stops the insert, whatever its qualification.
			Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 13)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 13))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 9.19, 0, 2,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 13)))
                END");

			// First of five inserts for the NationId 17 configuration; they differ only in
			// DriverQualifications (0 to 4) and RateValue. DriverQualifications is part of the
			// duplicate check, so each level is tested on its own. For example, if the database
			// already holds only the level 0 row, this block is skipped while the blocks for
			// levels 1 to 4 still insert.
			Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2018-04-01' AND
                DriverQualifications = 0 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2018-04-01', 9.92, 0, 2, 0,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");

			// Level 1 has the same rate of 9.92 as level 0, so the two rows differ only in
			// DriverQualifications.
			Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2018-04-01' AND
                DriverQualifications = 1 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2018-04-01', 9.92, 0, 2, 1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");

			// From level 2 the rate rises with each level: 9.95 here, then 9.97 for level 3 and
			// 10.21 for level 4.
			Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2018-04-01' AND
                DriverQualifications = 2 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2018-04-01', 9.95, 0, 2, 2,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");

			// The guard and the insert must name the same level. Otherwise the check would look
			// for one row but insert another, and each rerun would add a duplicate.
			Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2018-04-01' AND
                DriverQualifications = 3 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2018-04-01', 9.97, 0, 2, 3,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");

			// Level 4 at 10.21 is the last per-level row. To add a further level, copy a block and
			// change DriverQualifications in both the WHERE clause and the VALUES list.
			Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2018-04-01' AND
                DriverQualifications = 4 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2018-04-01', 10.21, 0, 2, 4,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");

			// Targets the configuration that has no country and ExchangeRateType 0. This guard
			// counts matching parents and requires exactly one, which also ensures the scalar
			// subquery in VALUES returns a single id. RateCurrencyId is tested with IS NULL
			// because a comparison with = NULL never matches, so the duplicate count would always
			// be zero and every run would insert again. The row is inserted with RateType 1, value
			// 2250 and no currency.
			Sql(@"IF (SELECT COUNT(0) FROM MinimalCountryRateConfigurationEntities WHERE CountryId Is Null And ExchangeRateType = 0) = 1 AND
                    (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                    WHERE RateCurrencyId IS NULL AND
                    RateType = 1 AND
                    DateFrom = '2019-01-01' AND
                    MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId Is Null And ExchangeRateType = 0)) = 0
                    BEGIN
	                    INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                    (DateFrom, RateValue, RateType, RateCurrencyId, MinimalCountryRateConfigurationEntityId)
	                    VALUES ('2019-01-01', 2250, 1, NULL,
	                        (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId Is Null And ExchangeRateType = 0))
                    END");

			// Same pattern for the configuration with no country and ExchangeRateType 2; it
			// inserts RateType 0 with value 14.70 and no currency. RateType is part of the check,
			// so an existing row with another RateType for this parent and DateFrom does not stop
			// the insert.
			Sql(@"IF (SELECT COUNT(0) FROM MinimalCountryRateConfigurationEntities WHERE CountryId Is Null And ExchangeRateType = 2) = 1 AND
                    (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                    WHERE RateCurrencyId IS NULL AND
                    DateFrom = '2019-01-01' AND
                    RateType = 0 AND
                    MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId Is Null And ExchangeRateType = 2)) = 0
                    BEGIN
	                    INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                    (DateFrom, RateValue, RateType, RateCurrencyId, MinimalCountryRateConfigurationEntityId)
	                    VALUES ('2019-01-01', 14.70, 0, NULL,
	                        (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId Is Null And ExchangeRateType = 2))
                    END");
		}
        
        /// <summary>
        /// Down is empty, so rolling this migration back leaves every seeded row in the tables. A
        /// later Up skips those rows through its guards instead of inserting them twice.
        /// </summary>
        public override void Down()
        {
        }
    }
}
