/*
 * Updates Belgian minimal country rates by running, for each rate item from the configuration, the
 * SQL statement that item builds for itself.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class BelgiumNewMinimalRates_01_01_2022 : DbMigration
    {
        public override void Up()
        {
            // The same value is passed to every generated update statement.
            var activeIndex = 6;
            var rates = InitialConfiguration.MinimalCountryRateConfiguration.GetBelgiumRatesForJanuary2022();
            foreach (var item in rates)
            {
                Sql(item.ToUpdateSql(activeIndex));
            }
        }
        
        public override void Down()
        {
        }
    }
}
