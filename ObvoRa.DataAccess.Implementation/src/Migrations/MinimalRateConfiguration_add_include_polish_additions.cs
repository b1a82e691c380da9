/*
 * Adds four non-nullable boolean flags to the minimal country rate configuration table, then sets
 * them per nation with SQL updates that join each configuration to its country row. Rows for
 * nations 1, 6 and 17 get all four flags set to 1. Rows for nation 13 get the overtime and holiday
 * flags set to 1 and the duty and night-time flags set to 0. Rows of any other nation keep
 * whatever value the column add gave them. Down drops the four columns and restores no data.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class MinimalRateConfiguration_add_include_polish_additions : DbMigration
    {
        public override void Up()
        {
            // These columns must exist before the Sql calls below refer to them, so the adds come
            // first.
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeAdditionForOvertimeFromContract", c => c.Boolean(nullable: false));
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeAdditionForWorkOnHolidaysFromContract", c => c.Boolean(nullable: false));
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeAdditionForDutyFromContract", c => c.Boolean(nullable: false));
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeAdditionForNightTimeWorkFromContract", c => c.Boolean(nullable: false));
            // The update joins MinimalConf to CountryDictionaryEntities on CountryId, so only
            // configurations whose country row has the given NationId change, and a configuration
            // with no matching country row is left alone. The NationId is appended by string
            // concatenation, so + 1 ends the statement with "Country.NationId = 1".
            Sql(@"UPDATE MinimalConf
                    SET
                        IncludeAdditionForOvertimeFromContract = 1,
                        IncludeAdditionForWorkOnHolidaysFromContract = 1,
                        IncludeAdditionForDutyFromContract = 1,
                        IncludeAdditionForNightTimeWorkFromContract = 1
                    FROM
                        MinimalCountryRateConfigurationEntities AS MinimalConf
                    INNER JOIN CountryDictionaryEntities AS Country
                        ON MinimalConf.CountryId = Country.CountryDictionaryEntityId
                    WHERE
                    Country.NationId = " + 1);
            // Same update as above, for NationId 6, with all four flags set to 1.
            Sql(@"UPDATE MinimalConf
                    SET
                        IncludeAdditionForOvertimeFromContract = 1,
                        IncludeAdditionForWorkOnHolidaysFromContract = 1,
                        IncludeAdditionForDutyFromContract = 1,
                        IncludeAdditionForNightTimeWorkFromContract = 1
                    FROM
                        MinimalCountryRateConfigurationEntities AS MinimalConf
                    INNER JOIN CountryDictionaryEntities AS Country
                        ON MinimalConf.CountryId = Country.CountryDictionaryEntityId
                    WHERE
                    Country.NationId = " + 6);
            // Same update again, for NationId 17, with all four flags set to 1.
            Sql(@"UPDATE MinimalConf
                    SET
                        IncludeAdditionForOvertimeFromContract = 1,
                        IncludeAdditionForWorkOnHolidaysFromContract = 1,
                        IncludeAdditionForDutyFromContract = 1,
                        IncludeAdditionForNightTimeWorkFromContract = 1
                    FROM
                        MinimalCountryRateConfigurationEntities AS MinimalConf
                    INNER JOIN CountryDictionaryEntities AS Country
                        ON MinimalConf.CountryId = Country.CountryDictionaryEntityId
                    WHERE
                    Country.NationId = " + 17);
            // For NationId 13, only the overtime and holiday additions are set to 1, while duty
            // and night-time work are set to 0.
            Sql(@"UPDATE MinimalConf
                    SET
                        IncludeAdditionForOvertimeFromContract = 1,
                        IncludeAdditionForWorkOnHolidaysFromContract = 1,
                        IncludeAdditionForDutyFromContract = 0,
                        IncludeAdditionForNightTimeWorkFromContract = 0
                    FROM
                        MinimalCountryRateConfigurationEntities AS MinimalConf
                    INNER JOIN CountryDictionaryEntities AS Country
                        ON MinimalConf.CountryId = Country.CountryDictionaryEntityId
                    WHERE
                    Country.NationId = " + 13);
        }
        
        public override void Down()
        {
            // Columns are dropped in the reverse order of the adds in Up.
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeAdditionForNightTimeWorkFromContract");
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeAdditionForDutyFromContract");
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeAdditionForWorkOnHolidaysFromContract");
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeAdditionForOvertimeFromContract");
        }
    }
}
