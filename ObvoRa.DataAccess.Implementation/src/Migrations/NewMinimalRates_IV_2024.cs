namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using InitialConfiguration;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class NewMinimalRates_IV_2024 : DbMigration
    {
        public override void Up()
        {
            var countryIdAustria = 1;
            foreach (var entityToUpdate in MinimalCountryRateConfiguration.GetAustriaRatesForJanuary2024AdditionalRates())
            {
                Sql(entityToUpdate.ToUpdateSql(countryIdAustria));
            }

            var countryIdHolland = 38;
            Sql(MinimalCountryRateConfiguration.GetHollandRateForJanuary2024().ToUpdateSql(countryIdHolland));
        }
        
        public override void Down()
        {
        }
    }
}
