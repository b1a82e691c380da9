/*
 * Rewrites minimal-rate rows for four countries in one migration. Austria and Belgium come from
 * lists of positions, and Germany and Holland from a single position each. The migrationId
 * variable is reassigned before each country's block, so each ToUpdateSql call receives the value
 * set just above it. The statements are queued through Sql in the order written.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;

    public partial class NewMinimalRates_2020 : DbMigration
    {
        public override void Up()
        {
            int migrationId = 1;
            foreach (var austriaRatePosition in MinimalCountryRateConfiguration.GetAustriaRatesForJanuary2020())
            {
                string sql = austriaRatePosition.ToUpdateSql(migrationId);
                Sql(sql);
            }

            migrationId = 6;
            foreach (var belgiumRatePosition in MinimalCountryRateConfiguration.GetBelgiumRatesForOctober2019())
            {
                var sql = belgiumRatePosition.ToUpdateSql(migrationId);
                Sql(sql);
            }

            migrationId = 13;
            var germanyRatePosition = MinimalCountryRateConfiguration.GetGermanyRateForJanuary2020();
            var germanySql = germanyRatePosition.ToUpdateSql(migrationId);
            Sql(germanySql);

            migrationId = 38;
            var hollandRatePosition = MinimalCountryRateConfiguration.GetHollandRateForJanuary2020();
            var hollandSql = hollandRatePosition.ToUpdateSql(migrationId);
            Sql(hollandSql);
        }
        
        /// <summary>
        /// Down is empty, so rolling back past this migration keeps the rates that Up wrote for all
        /// four countries.
        /// </summary>
        public override void Down()
        {
        }
    }
}
