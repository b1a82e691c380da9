namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using ObvoRa.DataAccess.Entities;
    using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;

    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class AustriaNewRates_2022 : DbMigration
    {
        public override void Up()
        {
            int number = 1;
            foreach (MinimalCountryRateConfigurationValuesEntity value in MinimalCountryRateConfiguration.GetAustriaRatesForJanuary2022())
            {
                var sqlCommand = value.ToUpdateSql(number);
                Sql(sqlCommand);
            }
        }
        
        public override void Down()
        {
           
        }
    }
}
