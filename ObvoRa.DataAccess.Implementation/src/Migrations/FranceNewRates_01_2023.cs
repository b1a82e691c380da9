using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class FranceNewRates_01_2023 : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            const int countryId = 17; // FRANKREICH

            var countryRates = MinimalCountryRateConfiguration.GetFranceRatesForJanuary2023();

            foreach (var countryRate in countryRates)
            {
                Sql(countryRate.ToUpdateSql(countryId));
            }

        }
        
        public override void Down()
        {
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202301091300129_FranceNewRates_01_2023"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(FranceNewRates_01_2023));
    }
}
