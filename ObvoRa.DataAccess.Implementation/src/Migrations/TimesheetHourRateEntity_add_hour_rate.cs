/*
 * Adds a required HourRate decimal column, backfills it from Amount and Hours, and drops it on
 * downgrade.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetHourRateEntity_add_hour_rate : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetHourRateEntities", "HourRate", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            // Rows get Amount over Hours/36000000000; the DECIMAL(7, 2) cast fails on values above
            // 99999.99.
            Sql("Update dbo.TimesheetHourRateEntities Set HourRate = CAST(Amount / (Hours / 36000000000) AS DECIMAL(7, 2))");
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetHourRateEntities", "HourRate");
        }
    }
}
