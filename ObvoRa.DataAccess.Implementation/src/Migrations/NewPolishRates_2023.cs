using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class NewPolishRates_2023 : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            var polandCountryRate = MinimalCountryRateConfiguration.GetPolandRateFor2023();
            var polandHoursRate = MinimalCountryRateConfiguration.GetPolandHourRateFor2023();

            Sql(polandCountryRate.ToUpdatePolishSql(MinimalCountryRateConfigurationEntity.ExchangeRateTypes.Overall));
            Sql(polandHoursRate.ToUpdatePolishSql(MinimalCountryRateConfigurationEntity.ExchangeRateTypes.PerHour));
        }
        
        public override void Down()
        {
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202212281351263_NewPolishRates_2023"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(NewPolishRates_2023));
    }
}
