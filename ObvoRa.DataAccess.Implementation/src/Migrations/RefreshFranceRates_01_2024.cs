namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using ObvoRa.DataAccess.Entities;
    using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class RefreshFranceRates_01_2024 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(RefreshFranceRates_01_2024));

        string IMigrationMetadata.Id
        {
            get { return "202402211425469_RefreshFranceRates_01_2024"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        public override void Up()
        {
            this.Sql(
                @"DELETE FROM MinimalCountryRateConfigurationValuesEntities WHERE MinimalCountryRateConfigurationValuesEntityId IN 
                (SELECT item.MinimalCountryRateConfigurationValuesEntityId FROM MinimalCountryRateConfigurationEntities AS conf
                INNER JOIN MinimalCountryRateConfigurationValuesEntities item ON item.MinimalCountryRateConfigurationEntityId = conf.MinimalCountryRateConfigurationEntityId
            WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17) AND DateFrom = '2024-01-01' And item.Created = item.Modified)");

            int countryId = 17;
            foreach (MinimalCountryRateConfigurationValuesEntity franceRatesForJanuary2024 in
                     MinimalCountryRateConfiguration.GetFranceRatesForJanuary2024())
            {
                this.Sql(franceRatesForJanuary2024.ToUpdateSql(countryId));
            }
        }

        public override void Down()
        {
        }
    }
}
