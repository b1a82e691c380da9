/*
 * Writes two Germany rate positions for January 2020, first an allowance and then an
 * accommodation. Each is turned into SQL by ToUpdateSql(13) and run in that order. Down leaves the
 * data as Up wrote it.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;
    
    public partial class GermanyNewRates_01_2020 : DbMigration
    {
        public override void Up()
        {
            int migrationId = 13;
            // NewMinimalRates_2020 passes the same migrationId of 13 for Germany, but it updates a
            // different Germany position.
            var germanyAllowance = MinimalCountryRateConfiguration.GetGermanyAllowanceForJanuary2020(-1L);
            var germanyAllowanceSql = germanyAllowance.ToUpdateSql(migrationId);
            Sql(germanyAllowanceSql);

            var germanyAccommodation = MinimalCountryRateConfiguration.GetGermanyAccommodationForJanuary2020(-1L);
            var germanyAccommodationSql = germanyAccommodation.ToUpdateSql(migrationId);
            Sql(germanyAccommodationSql);
        }
        
        public override void Down()
        {
        }
    }
}
