namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using InitialConfiguration;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class MinimalRates_01_2024 : DbMigration
    {
        public override void Up()
        {
            var countryIdFrance = 17;
            foreach (var entityToUpdate in MinimalCountryRateConfiguration.GetFranceRatesForJanuary2024())
            {
                Sql(entityToUpdate.ToUpdateSql(countryIdFrance));
            }

            var countryIdDenmark = 14;
            foreach (var entityToUpdate in MinimalCountryRateConfiguration.GetDenmarkRateForNovember2023())
            {
                Sql(entityToUpdate.ToUpdateSql(countryIdDenmark));
            }

            var countryIdHungary = 24;
            foreach (var entityToUpdate in MinimalCountryRateConfiguration.GetHungaryRatesForDecember2023())
            {
                Sql(entityToUpdate.ToUpdateSql(countryIdHungary));
            }

            var countryIdAustria = 1;
            foreach (var entityToUpdate in MinimalCountryRateConfiguration.GetAustriaRatesForJanuary2024())
            {
                Sql(entityToUpdate.ToUpdateSql(countryIdAustria));
            }

            var countryIdGermany = 13;
            Sql(MinimalCountryRateConfiguration.GetGermanyRateForJanuary2024().ToUpdateSql(countryIdGermany));
        }
        
        public override void Down()
        {
        }
    }
}
