using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class NorwaNewRates_12_2022 : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            const int countryId = 37; // NORWEGEN
            var countryRates = MinimalCountryRateConfiguration.GetNorwayRateForDecember2022();

            Sql(countryRates.ToUpdateSql(countryId));
        }
        
        public override void Down()
        {
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202212281240475_NorwaNewRates_12_2022"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(NorwaNewRates_12_2022));
    }
}
