namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using InitialConfiguration;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class NewMinimalRates_II_2024 : DbMigration
    {
        public override void Up()
        {
            var countryIdEstonia = 16;
            foreach (var entityToUpdate in MinimalCountryRateConfiguration.GetEstoniaRatesForJanuary2024())
            {
                Sql(entityToUpdate.ToUpdateSql(countryIdEstonia));
            }

            var countryIdFinland = 18;
            foreach (var entityToUpdate in MinimalCountryRateConfiguration.GetFinlandRatesForOctober2023())
            {
                Sql(entityToUpdate.ToUpdateSql(countryIdFinland));
            }

            var countryIdIrland = 27;
            foreach (var entityToUpdate in MinimalCountryRateConfiguration.GetIrlandRatesForJanuary2024())
            {
                Sql(entityToUpdate.ToUpdateSql(countryIdIrland));
            }

            var countryIdItaly = 26;
            foreach (var entityToUpdate in MinimalCountryRateConfiguration.GetItalyRatesForOctober2023())
            {
                Sql(entityToUpdate.ToUpdateSql(countryIdItaly));
            }

            foreach (var entityToUpdate in MinimalCountryRateConfiguration.GetItalyRatesForOctober2024())
            {
                Sql(entityToUpdate.ToUpdateSql(countryIdItaly));
            }
        }
        
        public override void Down()
        {
        }
    }
}
