/*
 * Rewrites the France minimal-rate rows for January 2020. Each position from
 * MinimalCountryRateConfiguration becomes an SQL string through ToUpdateSql(17), and these are
 * queued with Sql in list order. Down makes no change.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;

    public partial class FranceNewMinimalRates_01_01_2020 : DbMigration
    {
        public override void Up()
        {
            int migrationId = 17;
            foreach (var franceRatePosition in MinimalCountryRateConfiguration.GetFranceRatesForJanuary2020())
            {
                var sql = franceRatePosition.ToUpdateSql(migrationId);
                Sql(sql);
            }
        }
        
        public override void Down()
        {
        }
    }
}
