namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using DataAccess.Entities;
    using InitialConfiguration;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class PolishMinimalRates_01_2024 : DbMigration
    {
        public override void Up()
        {
            Sql(MinimalCountryRateConfiguration.GetPolandRateForJanuary2024().ToUpdatePolishSql(MinimalCountryRateConfigurationEntity.ExchangeRateTypes.Overall));
            Sql(MinimalCountryRateConfiguration.GetPolandHourRateForJanuary2024().ToUpdatePolishSql(MinimalCountryRateConfigurationEntity.ExchangeRateTypes.PerHour));
        }
        
        public override void Down()
        {
        }
    }
}
