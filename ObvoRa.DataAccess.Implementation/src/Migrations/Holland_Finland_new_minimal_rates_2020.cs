/*
 * Rewrites minimal country rates by running update SQL built from configuration values, for nation
 * codes 18 and 38.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;
    using System.Data.Entity.Migrations;
    
    public partial class Holland_Finland_new_minimal_rates_2020 : DbMigration
    {
        public override void Up()
        {
            var finlandNationCode = 18;
            foreach (var value in MinimalCountryRateConfiguration.GetFinalndRatesForFebruaru2020())
            {
                var sql = value.ToUpdateSql(finlandNationCode);
                Sql(sql);
            }

            // Runs after the February batch, so where both batches touch the same row the October
            // value remains.
            foreach (var value in MinimalCountryRateConfiguration.GetFinalndRatesForOctober2020())
            {
                var sql = value.ToUpdateSql(finlandNationCode);
                Sql(sql);
            }

            var hollandNationCode = 38;

            Sql(MinimalCountryRateConfiguration.GetHollandRateForJuly2020().ToUpdateSql(hollandNationCode));
        }
        
        /// <summary>
        /// Makes no change, so rolling back keeps the updated rates.
        /// </summary>
        public override void Down()
        {
        }
    }
}
