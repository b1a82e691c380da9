/*
 * Replaces IsBeginCountrySet and IsEndCountrySet on DriverTachographChartViolationsEntities with
 * BeginCountryViolation and EndCountryViolation flags, deriving the new values from the old ones
 * before dropping them.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TachographChartViolation_BeginEndCountryViolation : DbMigration
    {
        public override void Up()
        {
            // Both new flags start false for every row, so only the updates below set any of them
            // to true.
            AddColumn("dbo.DriverTachographChartViolationsEntities", "BeginCountryViolation", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("dbo.DriverTachographChartViolationsEntities", "EndCountryViolation", c => c.Boolean(nullable: false, defaultValue: false));
            // A row is flagged when its old column is 0 and the chart joined to it has a
            // DayEndDate after the fixed cutoff; a row with no matching chart stays false.
            Sql("Update Violations Set BeginCountryViolation = 1 From dbo.DriverTachographChartViolationsEntities AS Violations Inner Join DriverTachographChartEntities As TachographChart On Violations.DriverTachographChartViolationsEntityId = TachographChart.DriverTachographChartEntityId Where IsBeginCountrySet = 0 And TachographChart.DayEndDate > '2020-08-19 22:00:00'");
            Sql("Update Violations Set EndCountryViolation = 1 From dbo.DriverTachographChartViolationsEntities AS Violations Inner Join DriverTachographChartEntities As TachographChart On Violations.DriverTachographChartViolationsEntityId = TachographChart.DriverTachographChartEntityId Where IsEndCountrySet = 0 And TachographChart.DayEndDate > '2020-08-19 22:00:00'");
            // The drops run last because both updates read these columns.
            DropColumn("dbo.DriverTachographChartViolationsEntities", "IsBeginCountrySet");
            DropColumn("dbo.DriverTachographChartViolationsEntities", "IsEndCountrySet");
        }
        
        public override void Down()
        {
            // The restored columns come back all false; Down does not copy the new flags back into
            // them.
            AddColumn("dbo.DriverTachographChartViolationsEntities", "IsEndCountrySet", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("dbo.DriverTachographChartViolationsEntities", "IsBeginCountrySet", c => c.Boolean(nullable: false, defaultValue: false));
            DropColumn("dbo.DriverTachographChartViolationsEntities", "EndCountryViolation");
            DropColumn("dbo.DriverTachographChartViolationsEntities", "BeginCountryViolation");
        }
    }
}
