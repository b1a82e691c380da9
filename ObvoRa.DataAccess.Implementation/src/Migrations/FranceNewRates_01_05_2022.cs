namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using ObvoRa.DataAccess.Entities;
    using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class FranceNewRates_01_05_2022 : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        public override void Up()
        {
            int countryConfigurationId = 17;
            foreach (MinimalCountryRateConfigurationValuesEntity countryConfigurationValue
                in MinimalCountryRateConfiguration.GetFranceRatesForMay2022())
            {
                Sql(countryConfigurationValue.ToUpdateSql(countryConfigurationId));
            }            
        }
        
        public override void Down()
        {
        }
        
        System.String System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "202204260530553_FranceNewRates_01_05_2022";}
        }
        
        System.String System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        System.String System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(FranceNewRates_01_05_2022));
    }
}
