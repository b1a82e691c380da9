using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class NewMinimalRates_01_2023 : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            const int anOeCountryId = 1;
            const int beCountryId = 6;
            const int czCountryId = 11;
            const int eeCountryId = 16;
            const int fiCountryId = 18;
            const int frCountryId = 17;
            const int ieCountryId = 27;
            const int hyCountryId = 24;

            var austriaRates = MinimalCountryRateConfiguration.GetAustriaRatesForJanuary2023();
            var belgiumRates = MinimalCountryRateConfiguration.GetBelgiumRatesForJanuary2023();
            var cyprusRates = MinimalCountryRateConfiguration.GetCyprusRatesForJanuary2023();
            var estoniaRates = MinimalCountryRateConfiguration.GetEstoniaRatesForJanuary2023();
            
            var finlandRatesOct = MinimalCountryRateConfiguration.GetFinlandRatesForOctober2022();
            var finlandRatesFeb = MinimalCountryRateConfiguration.GetFinalndRatesForFebruary2022();

            var irlandRates = MinimalCountryRateConfiguration.GetIrlandRatesForJanuary2023();
            var hungaryRates = MinimalCountryRateConfiguration.GetHungaryRatesForJanuary2023();

            foreach (var countryRate in austriaRates)
            {
                Sql(countryRate.ToUpdateSql(anOeCountryId));
            }

            foreach (var countryRate in belgiumRates)
            {
                Sql(countryRate.ToUpdateSql(beCountryId));
            }

            foreach (var countryRate in cyprusRates)
            {
                Sql(countryRate.ToUpdateSql(czCountryId));
            }
            
            foreach (var countryRate in estoniaRates)
            {
                Sql(countryRate.ToUpdateSql(eeCountryId));
            }

            foreach (var countryRate in finlandRatesOct)
            {
                Sql(countryRate.ToUpdateSql(fiCountryId));
            }

            foreach (var countryRate in finlandRatesFeb)
            {
                Sql(countryRate.ToUpdateSql(fiCountryId));
            }

            foreach (var countryRate in irlandRates)
            {
                Sql(countryRate.ToUpdateSql(ieCountryId));
            }

            foreach (var countryRate in hungaryRates)
            {
                Sql(countryRate.ToUpdateSql(hyCountryId));
            }
        }
        
        public override void Down()
        {
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202302012307036_NewMinimalRates_01_2023"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(NewMinimalRates_01_2023));
    }
}
