namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class FixPolandHourRate : DbMigration
    {
        public override void Up()
        {
            Sql(@"UPDATE MinimalValues SET MinimalValues.RateValue = 27.70
            FROM
                [dbo].[MinimalCountryRateConfigurationValuesEntities] AS MinimalValues
            INNER JOIN [dbo].[MinimalCountryRateConfigurationEntities] AS MinimalConfigurations
            ON MinimalValues.MinimalCountryRateConfigurationEntityId = MinimalConfigurations.MinimalCountryRateConfigurationEntityId
            WHERE
            MinimalConfigurations.CountryId IS NULL And MinimalConfigurations.ExchangeRateType = 2 AND MinimalValues.DateFrom = '2024-01-01' AND MinimalValues.RateValue = 27.00");
        }
        
        public override void Down()
        {
        }
    }
}
