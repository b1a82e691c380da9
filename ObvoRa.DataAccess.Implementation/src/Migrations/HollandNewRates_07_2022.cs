namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    using InitialConfiguration;

    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class HollandNewRates_07_2022 : DbMigration
    {
        public override void Up()
        {
            var countryId = 38;
            Sql(MinimalCountryRateConfiguration.GetHollandRateForJuly2022().ToUpdateSql(countryId));
        }
        
        public override void Down()
        {
        }
    }
}
