/*
 * Adds a required int column DriverQualificationsDenmark to both the contract and contract
 * snapshot tables, then replaces Denmark's minimal country rate values. It deletes the value rows
 * of the rate configuration whose country has NationId 14, then writes the January 2021 Denmark
 * rates. Down only drops the two columns, so the rewritten rates stay in place.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;
using System.Data.Entity.Migrations;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public sealed partial class DenmarkDriverQualifications : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverContractEntities", "DriverQualificationsDenmark", c => c.Int(nullable: false));
            AddColumn("dbo.DriverContractSnapshotEntities", "DriverQualificationsDenmark", c => c.Int(nullable: false));

            //MinimalCountries - Denmark

            int denmarkCountryCode = 14;

            // Each nested subquery is compared with '=', so each must return at most one row;
            // clearing old values first keeps them from mixing with the new ones.
            Sql($"DELETE FROM MinimalCountryRateConfigurationValuesEntities WHERE MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = {denmarkCountryCode}))");

            // Each list item produces its own update statement, issued in list order after the
            // delete above.
            MinimalCountryRateConfiguration
                .GetDenmarkRateForJanuary2021()
                .ForEach(x => Sql(x.ToUpdateSql(denmarkCountryCode)));
        }
        
        public override void Down()
        {
            // Columns are dropped in the reverse of the order Up added them.
            DropColumn("dbo.DriverContractSnapshotEntities", "DriverQualificationsDenmark");
            DropColumn("dbo.DriverContractEntities", "DriverQualificationsDenmark");
        }
    }
}
