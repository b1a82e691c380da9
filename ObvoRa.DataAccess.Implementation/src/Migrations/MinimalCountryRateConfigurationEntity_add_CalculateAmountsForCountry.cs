/*
 * Adds three required boolean columns across two configuration tables, then sets two of them to
 * true for every existing row; Down drops all three again.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class MinimalCountryRateConfigurationEntity_add_CalculateAmountsForCountry : DbMigration
    {
        public override void Up()
        {
            // Each column must exist before the Sql updates below can reference it.
            AddColumn("dbo.TimesheetConfigurationEntities", "PrintForeignTimesheetToPayAmount", c => c.Boolean(nullable: false));
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "CalculateAmountsForCountry", c => c.Boolean(nullable: false));
            // PrintCalculatedHours gets no update, so existing rows keep the default false.
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "PrintCalculatedHours", c => c.Boolean(nullable: false));

            Sql("Update dbo.MinimalCountryRateConfigurationEntities Set CalculateAmountsForCountry = 1");
            Sql("Update dbo.TimesheetConfigurationEntities Set PrintForeignTimesheetToPayAmount = 1");
        }
        
        public override void Down()
        {
            // Dropping the columns discards their stored values, so running Up again resets the
            // flags to the values set there.
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "PrintCalculatedHours");
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "CalculateAmountsForCountry");
            DropColumn("dbo.TimesheetConfigurationEntities", "PrintForeignTimesheetToPayAmount");
        }
    }
}
