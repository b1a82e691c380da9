/*
 * Inserts minimum rate rows into MinimalCountryRateConfigurationValuesEntities when Entity
 * Framework applies this migration, using 97 guarded T-SQL statements. Each statement finds a
 * configuration row in two steps: first a country entry by NationId, then the configuration row
 * for that country's id. It inserts one value row only if no row already exists for the same
 * currency, DateFrom, DriverQualifications, DriverWorkYears and configuration id. Of these
 * statements, 65 target NationId 1 under one DateFrom literal, and 32 target NationId 18 under two
 * other DateFrom literals. The other part of this partial class supplies the Id and Target that
 * the migrator uses to identify and record the migration.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddNewMinimalRates_2019 : DbMigration
    {
        /// <summary>
        /// Each call to DbMigration.Sql records one statement text, and the migrator executes those
        /// texts in call order when it applies this migration. The statements share no variables
        /// and none reads another's result. Their order therefore only decides the order in which
        /// rows are inserted. Each statement checks for its own key before inserting, so applying
        /// Up to a database that already holds some of these rows adds only the absent ones. If the
        /// configuration row for a NationId cannot be found, every statement for that NationId
        /// inserts nothing without an error, and the migration is still recorded as applied.
        /// </summary>
        public override void Up()
        {
            // First guard, worked in full. The innermost SELECT finds the country entry whose
            // NationId is 1, and the next SELECT finds the configuration row for that country. If
            // either finds no row, the value is NULL, NULL > 0 is not true, and the IF skips the
            // insert. If either finds several rows, SQL Server raises an error because a scalar
            // subquery may return only one value, and the migration fails. COUNT(0) counts
            // matching value rows, so a second run finds 1 and inserts nothing. The key here is
            // DriverQualifications 9 with DriverWorkYears 0, and the rate is 8.98.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 9 AND
                DriverWorkYears = 0 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 8.98, 0, 2, 9, 0,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // The key checked in the WHERE clause must match the VALUES list literal for literal;
            // here both sides carry DriverQualifications 9 and DriverWorkYears 5. If only one side
            // were edited, the check would guard a different key than the one inserted, and each
            // rerun would add another copy of the row. The rate 9.19 is 0.21 above the 8.98 stored
            // for 0 work years.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 9 AND
                DriverWorkYears = 5 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 9.19, 0, 2, 9, 5,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // RateValue and RateType are not part of the existence check. So if a row for
            // DriverQualifications 9 with DriverWorkYears 10 already exists with another rate, it
            // is left as it is rather than overwritten with 9.42. Changing a rate in this
            // statement therefore affects only databases that do not yet hold the row. The step
            // from the previous work-years value is 9.42 - 9.19 = 0.23.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 9 AND
                DriverWorkYears = 10 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 9.42, 0, 2, 9, 10,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");
            
            // The configuration id subquery appears three times in each statement: twice in the
            // condition and once in VALUES. All three copies must carry the same NationId literal;
            // otherwise the check and the insert would address different configuration rows.
            // DriverQualifications 9 at 15 work years stores 9.65, again 0.23 above the 10-year
            // value.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 9 AND
                DriverWorkYears = 15 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 9.65, 0, 2, 9, 15,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // Closes the DriverQualifications 9 series. Work years 0, 5, 10, 15 and 20 map to
            // 8.98, 9.19, 9.42, 9.65 and 9.89, so each step adds between 0.21 and 0.24, and the
            // span from 0 to 20 years is 9.89 - 8.98 = 0.91. Every row in this method is inserted
            // with RateType 0 and RateCurrencyId 2, and the guard checks RateCurrencyId 2 as well.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 9 AND
                DriverWorkYears = 20 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 9.89, 0, 2, 9, 20,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");


            // Starts the DriverQualifications 10 series with 9.19 at 0 work years. This is the
            // same value stored for DriverQualifications 9 at 5 years. The two rows stay distinct
            // because DriverQualifications is part of both the key check and the inserted values.
            // The 10 series therefore begins 0.21 above the start of the 9 series.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 10 AND
                DriverWorkYears = 0 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 9.19, 0, 2, 10, 0,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // DriverQualifications 10 at 5 work years stores 9.42, a step of 0.23 from 9.19. The
            // same 9.42 also appears for DriverQualifications 9 at 10 years, 23 at 0 years and 26
            // at 0 years. Identical RateValue numbers under different keys are separate rows, and
            // these guards never merge them.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 10 AND
                DriverWorkYears = 5 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 9.42, 0, 2, 10, 5,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // DriverQualifications 10 at 10 work years stores 9.65, another 0.23 step. The COUNT
            // subquery filters on all five key columns at once. A row for the same qualification
            // and work years under a different DateFrom, RateCurrencyId or configuration id
            // therefore does not block this insert.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 10 AND
                DriverWorkYears = 10 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 9.65, 0, 2, 10, 10,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");
            
            // DriverQualifications 10 at 15 work years stores 9.94. This is the only step in the
            // series larger than 0.23 (9.94 - 9.65 = 0.29). DateFrom is compared with a string
            // literal, which SQL Server converts to the column's type before comparing. The check
            // and the VALUES list use the same literal, so the guarded date and the inserted date
            // stay equal.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 10 AND
                DriverWorkYears = 15 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 9.94, 0, 2, 10, 15,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // Ends the DriverQualifications 10 series at 10.17 for 20 work years, 0.23 above 9.94.
            // From 0 to 20 years this series rises by 10.17 - 9.19 = 0.98, compared with 0.91 for
            // DriverQualifications 9.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 10 AND
                DriverWorkYears = 20 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 10.17, 0, 2, 10, 20,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // Starts DriverQualifications 11 at 9.32 for 0 work years. That lies between the
            // 0-year values of the 10 series (9.19) and the 23 series (9.42). The IF has no ELSE,
            // so a skipped insert produces no message or error and leaves no trace in the
            // migration's outcome.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 11 AND
                DriverWorkYears = 0 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 9.32, 0, 2, 11, 0,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // DriverQualifications 11 at 5 work years stores 9.53, 0.21 above 9.32. If the
            // configuration lookup for NationId 1 yields an id of 0 or below, the > 0 test fails
            // just as it does for NULL. Non-positive ids are therefore treated the same as an
            // absent configuration row, and nothing is inserted.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 11 AND
                DriverWorkYears = 5 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 9.53, 0, 2, 11, 5,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // DriverQualifications 11 at 10 work years stores 9.80, a step of 0.27. The trailing
            // zero exists only in the literal text: 9.80 equals 9.8 numerically, and the stored
            // value is governed by the RateValue column's type, not by how the literal is written.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 11 AND
                DriverWorkYears = 10 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 9.80, 0, 2, 11, 10,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // DriverQualifications 11 at 15 work years stores 10.07, again 0.27 above the previous
            // step. Each statement is self-contained T-SQL with its own IF. One statement can be
            // removed or reordered without changing what the others insert, because none of the
            // keys in this method repeats.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 11 AND
                DriverWorkYears = 15 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 10.07, 0, 2, 11, 15,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // Ends the 11 series at 10.30 for 20 years. That is 0.23 above 10.07 and 0.98 above
            // the 0-year 9.32, the same span as the 10 series. The work-years grid 0, 5, 10, 15,
            // 20 is used for qualifications 9 to 11 and 23 to 29; the other qualifications in this
            // method use different grids.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 11 AND
                DriverWorkYears = 20 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 10.30, 0, 2, 11, 20,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");


            // Starts DriverQualifications 23 with 9.42 at 0 work years. COUNT(0) counts rows
            // whatever constant it holds, so it returns the number of value rows that match the
            // key. Only a count of exactly 0 passes the guard. An existing single row, or several
            // duplicate rows for the key, blocks the insert alike.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 23 AND
                DriverWorkYears = 0 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 9.42, 0, 2, 23, 0,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // DriverQualifications 23 at 5 years stores 9.65, a 0.23 step. This equals the 10
            // series at 10 years and the 9 series at 15 years; those rows differ only in their
            // DriverQualifications and DriverWorkYears columns.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 23 AND
                DriverWorkYears = 5 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 9.65, 0, 2, 23, 5,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // DriverQualifications 23 at 10 years stores 9.94, a 0.29 step, the only one of that
            // size in this series. In the 10 series the same 0.29 step comes one grid point later,
            // between 10 and 15 years.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 23 AND
                DriverWorkYears = 10 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 9.94, 0, 2, 23, 10,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");
            
            // DriverQualifications 23 at 15 years stores 10.17, 0.23 above 9.94. The guard reads
            // the value table at the moment the statement runs, so a statement later in Up sees
            // rows inserted by earlier ones. Because no key in this method repeats, no statement
            // is blocked by another statement here.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 23 AND
                DriverWorkYears = 15 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 10.17, 0, 2, 23, 15,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // Ends the 23 series at 10.40 for 20 years. The series runs 9.42, 9.65, 9.94, 10.17,
            // 10.40, exactly the values repeated later for DriverQualifications 26. Each value is
            // its own literal, so editing one of these series leaves the other unchanged.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 23 AND
                DriverWorkYears = 20 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 10.40, 0, 2, 23, 20,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // Starts DriverQualifications 24 at 9.65, 0.23 above the 0-year rate of the 23 series.
            // Its values 9.65, 9.94, 10.17, 10.40, 10.63 are the 23 series shifted by one grid
            // point: each entry equals the 23 entry five work years later. For example, 24 at 10
            // years equals 23 at 15 years, both 10.17.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 24 AND
                DriverWorkYears = 0 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 9.65, 0, 2, 24, 0,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // DriverQualifications 24 at 5 years stores 9.94, a 0.29 step and the largest in this
            // series. DriverWorkYears is matched with =, so only rows stored with exactly 5 block
            // this insert. The guard involves no range of years, and rows for 4 or 6 years would
            // not count.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 24 AND
                DriverWorkYears = 5 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 9.94, 0, 2, 24, 5,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // DriverQualifications 24 at 10 years stores 10.17, 0.23 higher. The INSERT names its
            // seven columns explicitly, so the table's physical column order does not matter. Any
            // column not named, including the value row's own identifier, receives whatever the
            // table defines for it.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 24 AND
                DriverWorkYears = 10 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 10.17, 0, 2, 24, 10,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");
            
            // DriverQualifications 24 at 15 years stores 10.40, 0.23 higher. The verbatim @ string
            // lets the statement span several source lines and passes its text to SQL Server as
            // written. The string contains no double quotes, which would have to be doubled inside
            // such a string.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 24 AND
                DriverWorkYears = 15 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 10.40, 0, 2, 24, 15,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // Ends the 24 series at 10.63 for 20 years. The span from 0 to 20 years is 10.63 -
            // 9.65 = 0.98, the same span as the 10, 11 and 23 series.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 24 AND
                DriverWorkYears = 20 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 10.63, 0, 2, 24, 20,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // Starts DriverQualifications 25 at 9.65, the same 0-year rate as the 24 series. The
            // 25 series repeats the 24 series value for value, so the two qualifications receive
            // rows that differ only in DriverQualifications.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 25 AND
                DriverWorkYears = 0 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 9.65, 0, 2, 25, 0,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // DriverQualifications 25 at 5 years stores 9.94, 0.29 above 9.65, matching the 24
            // series at the same work years. The large step falls in the same place in both
            // series.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 25 AND
                DriverWorkYears = 5 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 9.94, 0, 2, 25, 5,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // DriverQualifications 25 at 10 years stores 10.17. The migrator records this
            // migration as applied whether or not any insert happened. If the configuration row
            // for NationId 1 is added only after that, these statements do not run again by
            // themselves.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 25 AND
                DriverWorkYears = 10 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 10.17, 0, 2, 25, 10,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");
            
            // DriverQualifications 25 at 15 years stores 10.40, 0.23 above 10.17. This equals the
            // 24 series at 15 years and the 23 series at 20 years.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 25 AND
                DriverWorkYears = 15 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 10.40, 0, 2, 25, 15,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // Ends the 25 series at 10.63 for 20 years. Because each rate is written as a literal
            // in its own statement, changing a shared rate such as 10.63 means editing every
            // statement that carries it: here the 24, 25 and 27 series at 20 years.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 25 AND
                DriverWorkYears = 20 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 10.63, 0, 2, 25, 20,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // Starts DriverQualifications 26 at 9.42, repeating the 23 series. The 26 series is
            // 9.42, 9.65, 9.94, 10.17, 10.40, one grid point below the 24 and 25 series, whose
            // 0-year rate of 9.65 equals this series' 5-year rate.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 26 AND
                DriverWorkYears = 0 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 9.42, 0, 2, 26, 0,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // DriverQualifications 26 at 5 years stores 9.65, a 0.23 step. The guard and the
            // insert each look up the configuration id themselves, and this method never creates a
            // configuration row. One for NationId 1 must therefore already exist when Up runs, or
            // the statement inserts nothing.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 26 AND
                DriverWorkYears = 5 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 9.65, 0, 2, 26, 5,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // DriverQualifications 26 at 10 years stores 9.94, the 0.29 step of this series. It
            // falls in the same place as in the 23 series, which this series repeats.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 26 AND
                DriverWorkYears = 10 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 9.94, 0, 2, 26, 10,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");
            
            // DriverQualifications 26 at 15 years stores 10.17, 0.23 higher. The value 10.17 also
            // appears as the 20-year rate of the 10 series, the 10-year rate of the 24, 25 and 27
            // series, the 5-year rate of the 28 series and the 0-year rate of the 29 series.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 26 AND
                DriverWorkYears = 15 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 10.17, 0, 2, 26, 15,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // Ends the 26 series at 10.40 for 20 years. The rise over the full range of work years
            // is 10.40 - 9.42 = 0.98.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 26 AND
                DriverWorkYears = 20 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 10.40, 0, 2, 26, 20,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // Starts DriverQualifications 27 at 9.70. Like 8.98 and 9.32, this 0-year rate is
            // shared with no other series in this method. The steps of this series are uneven:
            // 0.19, 0.28, 0.25 and 0.21.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 27 AND
                DriverWorkYears = 0 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 9.70, 0, 2, 27, 0,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // DriverQualifications 27 at 5 years stores 9.89, 0.19 above 9.70. This is the
            // smallest five-year step on this grid, and 9.89 equals the 20-year rate of the 9
            // series.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 27 AND
                DriverWorkYears = 5 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 9.89, 0, 2, 27, 5,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // DriverQualifications 27 at 10 years stores 10.17, the largest step of this series at
            // 10.17 - 9.89 = 0.28. From here on, the series agrees with the 24 and 25 series at 10
            // and 20 years.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 27 AND
                DriverWorkYears = 10 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 10.17, 0, 2, 27, 10,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");
            
            // DriverQualifications 27 at 15 years stores 10.42, 0.25 above 10.17. 10.42 is 0.02
            // above the 10.40 that the 24 and 25 series store at the same work years. Each of
            // these is a separate row for its own qualification.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 27 AND
                DriverWorkYears = 15 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 10.42, 0, 2, 27, 15,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // Ends the 27 series at 10.63 for 20 years, 0.21 higher. The full span is 10.63 - 9.70
            // = 0.93, smaller than the 0.98 span of the 10, 11 and 23 to 26 series.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 27 AND
                DriverWorkYears = 20 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 10.63, 0, 2, 27, 20,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // Starts DriverQualifications 28 at 9.94, the highest 0-year rate up to this point.
            // The steps of this series are 0.23, 0.23, 0.25 and 0.24.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 28 AND
                DriverWorkYears = 0 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 9.94, 0, 2, 28, 0,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // DriverQualifications 28 at 5 years stores 10.17, passing 10 at the first grid point
            // after 0. The RateType literal 0 is inserted but not checked, so it plays no part in
            // the key that decides whether this row is written.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 28 AND
                DriverWorkYears = 5 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 10.17, 0, 2, 28, 5,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // DriverQualifications 28 at 10 years stores 10.40, 0.23 above 10.17. This equals the
            // 20-year rate of the 23 and 26 series and the 15-year rate of the 24 and 25 series.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 28 AND
                DriverWorkYears = 10 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 10.40, 0, 2, 28, 10,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");
            
            // DriverQualifications 28 at 15 years stores 10.65, 0.25 higher. 10.65 is also the
            // 10-year rate of the 29 series, which is the 28 series shifted by one grid point.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 28 AND
                DriverWorkYears = 15 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 10.65, 0, 2, 28, 15,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // Ends the 28 series at 10.89 for 20 years. The series rises by 10.89 - 9.94 = 0.95
            // over the range of work years.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 28 AND
                DriverWorkYears = 20 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 10.89, 0, 2, 28, 20,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");


            // Starts DriverQualifications 29 at 10.17, the highest 0-year rate among the series on
            // the five-point grid, and exactly the 5-year value of the 28 series.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 29 AND
                DriverWorkYears = 0 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 10.17, 0, 2, 29, 0,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // DriverQualifications 29 at 5 years stores 10.40, 0.23 above 10.17. If any statement
            // raises an error, the migrator stops Up at that statement, and the statements after
            // it are not executed in that run.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 29 AND
                DriverWorkYears = 5 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 10.40, 0, 2, 29, 5,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // DriverQualifications 29 at 10 years stores 10.65, 0.25 higher. The steps of this
            // series, 0.23, 0.25, 0.24 and 0.21, repeat the last three steps of the 28 series and
            // then add a final 0.21.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 29 AND
                DriverWorkYears = 10 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 10.65, 0, 2, 29, 10,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");
            
            // DriverQualifications 29 at 15 years stores 10.89, 0.24 above 10.65 and equal to the
            // 28 series at 20 years.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 29 AND
                DriverWorkYears = 15 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 10.89, 0, 2, 29, 15,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // Ends the 29 series at 11.10 for 20 years, the highest rate on the five-point grid.
            // The series spans 11.10 - 10.17 = 0.93.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 29 AND
                DriverWorkYears = 20 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 11.10, 0, 2, 29, 20,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // Starts the DriverQualifications 30 series, which uses the work-years grid 1, 2, 11,
            // 21 instead of multiples of five. The guard matches exactly 1, so a value row stored
            // for 0 or 5 years does not block this insert. The rate is 12.65.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 30 AND
                DriverWorkYears = 1 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 12.65, 0, 2, 30, 1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // DriverQualifications 30 at 2 years stores 12.69, only 0.04 above the 1-year rate.
            // Steps on this grid are far smaller than the 0.19 to 0.29 steps of the five-point
            // series.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 30 AND
                DriverWorkYears = 2 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 12.69, 0, 2, 30, 2,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // DriverQualifications 30 at 11 years stores 12.78, 0.09 above 12.69. The values 12.69
            // and 12.78 appear again for DriverQualifications 31 at 1 and 2 years, as distinct
            // rows.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 30 AND
                DriverWorkYears = 11 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 12.78, 0, 2, 30, 11,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");
            
            // Ends the 30 series at 12.89 for 21 years, 0.11 higher. The whole series spans 12.89
            // - 12.65 = 0.24.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 30 AND
                DriverWorkYears = 21 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 12.89, 0, 2, 30, 21,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");


            // Starts DriverQualifications 31 at 12.69 for 1 year, equal to the 30 series at 2
            // years. The 31 series is the 30 series moved one grid point, with a new top value.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 31 AND
                DriverWorkYears = 1 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 12.69, 0, 2, 31, 1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // DriverQualifications 31 at 2 years stores 12.78, 0.09 above 12.69. The country is
            // found through CountryDictionaryEntities by NationId rather than through a stored id.
            // The inserted foreign key is therefore whatever configuration row that lookup finds
            // in the target database.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 31 AND
                DriverWorkYears = 2 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 12.78, 0, 2, 31, 2,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // DriverQualifications 31 at 11 years stores 12.89, 0.11 higher, equal to the 30
            // series at 21 years.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 31 AND
                DriverWorkYears = 11 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 12.89, 0, 2, 31, 11,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");
            
            // Ends the 31 series at 13.02 for 21 years, the highest rate inserted for NationId 1.
            // The series spans 13.02 - 12.69 = 0.33.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 31 AND
                DriverWorkYears = 21 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 13.02, 0, 2, 31, 21,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // Starts DriverQualifications 32 at 11.55 for 1 year. It uses the same 1, 2, 11, 21
            // grid but sits 12.65 - 11.55 = 1.10 below the 30 series at the same work years.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 32 AND
                DriverWorkYears = 1 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 11.55, 0, 2, 32, 1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // DriverQualifications 32 at 2 years stores 11.62, a 0.07 step. The rate 11.62 appears
            // nowhere else in this method.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 32 AND
                DriverWorkYears = 2 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 11.62, 0, 2, 32, 2,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // DriverQualifications 32 at 11 years stores 11.72, 0.10 above 11.62.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 32 AND
                DriverWorkYears = 11 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 11.72, 0, 2, 32, 11,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");
            
            // Ends the 32 series at 11.78 for 21 years, only 0.06 higher. The full series spans
            // 11.78 - 11.55 = 0.23.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 32 AND
                DriverWorkYears = 21 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 11.78, 0, 2, 32, 21,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");
            // DriverQualifications 33 gets a single row, with DriverWorkYears -1 and rate 11.00.
            // The guard matches -1 exactly, so the negative value acts as a plain key value. Rows
            // for the same qualification with any other work years neither block this insert nor
            // are affected by it.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 33 AND
                DriverWorkYears = -1 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 11.00, 0, 2, 33, -1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");
            
            // DriverQualifications 34 also gets a single row at DriverWorkYears -1. It stores
            // 11.55, the same rate as the 32 series at 1 year.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 34 AND
                DriverWorkYears = -1 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 11.55, 0, 2, 34, -1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");
            
            // DriverQualifications 35 at DriverWorkYears -1 stores 9.72, the last row for NationId
            // 1. After this statement, all 65 NationId 1 statements have run, and each added at
            // most one row.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 35 AND
                DriverWorkYears = -1 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 9.72, 0, 2, 35, -1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");

            // First statement for NationId 18. The lookups now resolve that nation's configuration
            // row. This guard does not depend on NationId 1, so one nation can receive its rows
            // while the other is skipped. This statement uses the second DateFrom literal,
            // DriverQualifications 36 and DriverWorkYears 22, with rate 13.96.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-02-01' AND
                DriverQualifications = 36 AND
                DriverWorkYears = 22 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-02-01', 13.96, 0, 2, 36, 22,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");

            // DriverQualifications 36 at DriverWorkYears 23 stores 14.17, 0.21 above 13.96. All
            // NationId 18 rows use the consecutive work-years values 22 to 25 rather than the
            // grids used for NationId 1.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-02-01' AND
                DriverQualifications = 36 AND
                DriverWorkYears = 23 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-02-01', 14.17, 0, 2, 36, 23,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");

            // DriverQualifications 36 at 24 stores 14.63, a step of 0.46. This is the largest step
            // in the series and more than twice the 0.21 step before it.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-02-01' AND
                DriverQualifications = 36 AND
                DriverWorkYears = 24 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-02-01', 14.63, 0, 2, 36, 24,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");
            
            // Ends the second-DateFrom 36 series at 14.92 for 25, 0.29 higher. The series spans
            // 14.92 - 13.96 = 0.96.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-02-01' AND
                DriverQualifications = 36 AND
                DriverWorkYears = 25 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-02-01', 14.92, 0, 2, 36, 25,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");

            // Starts DriverQualifications 37 at 14.34 for 22, which is 0.38 above the 36 series at
            // the same work years. Among qualifications 36 to 39 under this DateFrom, the 37
            // series has the highest 22-year rate.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-02-01' AND
                DriverQualifications = 37 AND
                DriverWorkYears = 22 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-02-01', 14.34, 0, 2, 37, 22,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");

            // DriverQualifications 37 at 23 stores 14.50, 0.16 higher. The three copies of
            // NationId 18 in this statement must change together. Editing only the VALUES copy
            // would insert against another nation's configuration row while the guard still
            // checked NationId 18.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-02-01' AND
                DriverQualifications = 37 AND
                DriverWorkYears = 23 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-02-01', 14.50, 0, 2, 37, 23,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");

            // DriverQualifications 37 at 24 stores 14.95, a 0.45 step. A large jump between 23 and
            // 24 appears in all four NationId 18 qualifications: 0.46, 0.45, 0.45 and 0.42.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-02-01' AND
                DriverQualifications = 37 AND
                DriverWorkYears = 24 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-02-01', 14.95, 0, 2, 37, 24,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");
            
            // Ends the second-DateFrom 37 series at 15.28 for 25, the highest rate inserted under
            // that DateFrom. The series spans 15.28 - 14.34 = 0.94.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-02-01' AND
                DriverQualifications = 37 AND
                DriverWorkYears = 25 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-02-01', 15.28, 0, 2, 37, 25,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");


            // Starts DriverQualifications 38 at 13.83 for 22, which is 13.96 - 13.83 = 0.13 below
            // the 36 series at the same work years.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-02-01' AND
                DriverQualifications = 38 AND
                DriverWorkYears = 22 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-02-01', 13.83, 0, 2, 38, 22,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");

            // DriverQualifications 38 at 23 stores 13.99, 0.16 higher, the same step the 37 series
            // takes at this point.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-02-01' AND
                DriverQualifications = 38 AND
                DriverWorkYears = 23 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-02-01', 13.99, 0, 2, 38, 23,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");

            // DriverQualifications 38 at 24 stores 14.44, a 0.45 step. The same 14.44 is also the
            // rate of the 39 series at 25 under the third DateFrom; DateFrom and
            // DriverQualifications in the key keep those rows apart.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-02-01' AND
                DriverQualifications = 38 AND
                DriverWorkYears = 24 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-02-01', 14.44, 0, 2, 38, 24,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");
            
            // Ends the second-DateFrom 38 series at 14.72 for 25. The series rises by 14.72 -
            // 13.83 = 0.89.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-02-01' AND
                DriverQualifications = 38 AND
                DriverWorkYears = 25 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-02-01', 14.72, 0, 2, 38, 25,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");

            // Starts DriverQualifications 39 at 13.54 for 22, the lowest NationId 18 rate under
            // either DateFrom.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-02-01' AND
                DriverQualifications = 39 AND
                DriverWorkYears = 22 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-02-01', 13.54, 0, 2, 39, 22,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");

            // DriverQualifications 39 at 23 stores 13.69, 0.15 higher, the smallest 22-to-23 step
            // among the four NationId 18 qualifications.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-02-01' AND
                DriverQualifications = 39 AND
                DriverWorkYears = 23 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-02-01', 13.69, 0, 2, 39, 23,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");

            // DriverQualifications 39 at 24 stores 14.11, a 0.42 step. This is the smallest of the
            // four large jumps between 23 and 24.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-02-01' AND
                DriverQualifications = 39 AND
                DriverWorkYears = 24 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-02-01', 14.11, 0, 2, 39, 24,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");
            
            // Ends the second-DateFrom block with DriverQualifications 39 at 25, rate 14.42. The
            // block holds 16 statements: four qualifications by four work-years values. This
            // series spans 14.42 - 13.54 = 0.88.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-02-01' AND
                DriverQualifications = 39 AND
                DriverWorkYears = 25 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-02-01', 14.42, 0, 2, 39, 25,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");


            // Starts the third-DateFrom block for NationId 18, with the same 16 qualification and
            // work-years pairs. Because DateFrom is part of the guard, these rows are inserted
            // alongside the second-DateFrom rows rather than being blocked by them. Here the rate
            // is 13.97, 0.01 above the second-DateFrom 13.96.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-10-01' AND
                DriverQualifications = 36 AND
                DriverWorkYears = 22 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-10-01', 13.97, 0, 2, 36, 22,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");

            // DriverQualifications 36 at 23 under the third DateFrom stores 14.19, 0.02 above
            // 14.17. From this statement on, every third-DateFrom rate is exactly 0.02 above its
            // second-DateFrom counterpart.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-10-01' AND
                DriverQualifications = 36 AND
                DriverWorkYears = 23 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-10-01', 14.19, 0, 2, 36, 23,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");

            // DriverQualifications 36 at 24 stores 14.65, that is 14.63 + 0.02. Nothing in Up
            // updates or deletes rows, so the second-DateFrom rows remain untouched and both sets
            // stay in the table.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-10-01' AND
                DriverQualifications = 36 AND
                DriverWorkYears = 24 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-10-01', 14.65, 0, 2, 36, 24,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");
            
            // DriverQualifications 36 at 25 stores 14.94, that is 14.92 + 0.02. Within this series
            // the steps are 0.22, 0.46 and 0.29. They differ from the second-DateFrom steps only
            // in the first step, which gained 0.01.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-10-01' AND
                DriverQualifications = 36 AND
                DriverWorkYears = 25 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-10-01', 14.94, 0, 2, 36, 25,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");

            // DriverQualifications 37 at 22 stores 14.36, that is 14.34 + 0.02. Each statement
            // looks up the configuration id for NationId 18 again; no value is carried from one
            // statement to the next.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-10-01' AND
                DriverQualifications = 37 AND
                DriverWorkYears = 22 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-10-01', 14.36, 0, 2, 37, 22,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");

            // DriverQualifications 37 at 23 stores 14.52, that is 14.50 + 0.02. Since every rate
            // in the 37 series moved by the same 0.02, its steps of 0.16, 0.45 and 0.33 are
            // unchanged.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-10-01' AND
                DriverQualifications = 37 AND
                DriverWorkYears = 23 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-10-01', 14.52, 0, 2, 37, 23,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");

            // DriverQualifications 37 at 24 stores 14.97, that is 14.95 + 0.02. It stays 0.03
            // below 15; among NationId 18 rows, only the 37 series at 25 passes 15, under both
            // DateFrom literals.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-10-01' AND
                DriverQualifications = 37 AND
                DriverWorkYears = 24 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-10-01', 14.97, 0, 2, 37, 24,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");
            
            // Ends the third-DateFrom 37 series at 15.30 for 25, the highest rate inserted
            // anywhere in Up.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-10-01' AND
                DriverQualifications = 37 AND
                DriverWorkYears = 25 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-10-01', 15.30, 0, 2, 37, 25,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");


            // DriverQualifications 38 at 22 stores 13.85, that is 13.83 + 0.02. It is still 13.97
            // - 13.85 = 0.12 below the 36 series at 22 under the same DateFrom.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-10-01' AND
                DriverQualifications = 38 AND
                DriverWorkYears = 22 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-10-01', 13.85, 0, 2, 38, 22,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");

            // DriverQualifications 38 at 23 stores 14.01, that is 13.99 + 0.02. This is the point
            // where the series first passes 14, whereas the second-DateFrom series stayed just
            // below it here.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-10-01' AND
                DriverQualifications = 38 AND
                DriverWorkYears = 23 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-10-01', 14.01, 0, 2, 38, 23,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");

            // DriverQualifications 38 at 24 stores 14.46, that is 14.44 + 0.02, after the same
            // 0.45 step as in the second-DateFrom series.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-10-01' AND
                DriverQualifications = 38 AND
                DriverWorkYears = 24 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-10-01', 14.46, 0, 2, 38, 24,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");
            
            // Ends the third-DateFrom 38 series at 14.74 for 25, that is 14.72 + 0.02. Its span
            // stays 14.74 - 13.85 = 0.89.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-10-01' AND
                DriverQualifications = 38 AND
                DriverWorkYears = 25 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-10-01', 14.74, 0, 2, 38, 25,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");

            // DriverQualifications 39 at 22 stores 13.56, that is 13.54 + 0.02, the lowest rate
            // under the third DateFrom.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-10-01' AND
                DriverQualifications = 39 AND
                DriverWorkYears = 22 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-10-01', 13.56, 0, 2, 39, 22,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");

            // DriverQualifications 39 at 23 stores 13.71, that is 13.69 + 0.02. The step from 22
            // years stays 0.15.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-10-01' AND
                DriverQualifications = 39 AND
                DriverWorkYears = 23 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-10-01', 13.71, 0, 2, 39, 23,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");

            // DriverQualifications 39 at 24 stores 14.13, that is 14.11 + 0.02. The 0.42 jump from
            // 23 years is unchanged.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-10-01' AND
                DriverQualifications = 39 AND
                DriverWorkYears = 24 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-10-01', 14.13, 0, 2, 39, 24,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");
            
            // Last statement of Up: DriverQualifications 39 at 25 stores 14.44, that is 14.42 +
            // 0.02. This completes 16 statements under the third DateFrom and 32 for NationId 18.
            // At most 97 rows are added in total, fewer where rows already exist or a
            // configuration lookup finds nothing.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-10-01' AND
                DriverQualifications = 39 AND
                DriverWorkYears = 25 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-10-01', 14.44, 0, 2, 39, 25,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 18)))
                END");
        }
        
        /// <summary>
        /// Issues no operations. Migrating down past this migration therefore leaves every row that
        /// Up inserted in MinimalCountryRateConfigurationValuesEntities.
        /// </summary>
        public override void Down()
        {
        }
    }
}
