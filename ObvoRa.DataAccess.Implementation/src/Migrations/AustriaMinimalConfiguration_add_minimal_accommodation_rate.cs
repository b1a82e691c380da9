namespace ObvoRa.DataAccess.Implementation.Migrations {
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AustriaMinimalConfiguration_add_minimal_accommodation_rate : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata {
        
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(AustriaMinimalConfiguration_add_minimal_accommodation_rate));
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id {
            get { return "201905020705426_AustriaMinimalConfiguration_add_minimal_accommodation_rate"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up() {
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationAccomodationEntities 
                WHERE AccomodationCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND                
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationAccomodationEntities
	                (DateFrom, AccomodationValue, AccomodationType, AccomodationCurrencyId, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 15.0, 0, 2,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 1)))
                END");
        }
        
        public override void Down() {
        }
    }
}
