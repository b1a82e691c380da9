namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using InitialConfiguration;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class NewMinimalRates_12_09_2023 : DbMigration
    {
        public override void Up()
        {
            var countryIdHolland = 38;
            
            Sql(MinimalCountryRateConfiguration.GetHollandRateForJanuary2023().ToUpdateSql(countryIdHolland));
            Sql(MinimalCountryRateConfiguration.GetHollandRateForJuly2023().ToUpdateSql(countryIdHolland));

            var countryIdNorway = 37;

            Sql(MinimalCountryRateConfiguration.GetNorwayRateForJune2023().ToUpdateSql(countryIdNorway));
            Sql(MinimalCountryRateConfiguration.GetNorwayAllowanceForSeptember2023().ToUpdateSql(countryIdNorway));
        }
        
        public override void Down()
        {
        }
    }
}
