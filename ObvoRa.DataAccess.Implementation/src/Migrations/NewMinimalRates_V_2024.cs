namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using ObvoRa.DataAccess.Entities;
    using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class NewMinimalRates_V_2024 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(NewMinimalRates_V_2024));

        string IMigrationMetadata.Id
        {
            get { return "202402221038555_NewMinimalRates_V_2024"; }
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
            int countryId = 44;
            foreach (MinimalCountryRateConfigurationValuesEntity swedishRates2023 in MinimalCountryRateConfiguration.GetSwedenRatesForApril2023())
            {
                this.Sql(swedishRates2023.ToUpdateSql(countryId));
            }
            foreach (MinimalCountryRateConfigurationValuesEntity rate in MinimalCountryRateConfiguration.GetSwedenRatesForApril2024())
            {
                this.Sql(rate.ToUpdateSql(countryId));
            }
        }

        public override void Down()
        {
        }
    }
}
