namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    using ObvoRa.DataAccess.Entities;
    using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class NewPolishMinimalRates_2022 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(NewPolishMinimalRates_2022));

        string IMigrationMetadata.Id
        {
            get { return "202201041126139_NewPolishMinimalRates_2022"; }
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
            Sql(MinimalCountryRateConfiguration.GetPolandRateFor2022().ToUpdatePolishSql(MinimalCountryRateConfigurationEntity.ExchangeRateTypes.Overall), suppressTransaction: false);
            Sql(MinimalCountryRateConfiguration.GetPolandHourRateFor2022().ToUpdatePolishSql(MinimalCountryRateConfigurationEntity.ExchangeRateTypes.PerHour), suppressTransaction: false);
        }
        
        public override void Down()
        {
        }
    }
}
