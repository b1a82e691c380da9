/*
 * Adds a nullable integer DriverWorkYears column to the minimal country rate configuration values
 * table, so existing rows get NULL; Down drops the column.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class MinimalCountryRateConfigurationValuesEntity_add_DriverWorkYears : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.MinimalCountryRateConfigurationValuesEntities", "DriverWorkYears", c => c.Int());
        }
        
        public override void Down()
        {
            DropColumn("dbo.MinimalCountryRateConfigurationValuesEntities", "DriverWorkYears");
        }
    }
}
