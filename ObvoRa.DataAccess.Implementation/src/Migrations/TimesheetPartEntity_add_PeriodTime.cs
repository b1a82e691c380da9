/*
 * Up adds required start and end times to dbo.TimesheetPartEntities, and Down drops them in
 * reverse order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetPartEntity_add_PeriodTime : DbMigration
    {
        public override void Up()
        {
            // datetime2 with precision 7 covers the full .NET DateTime range and tick resolution,
            // which the older datetime type does not.
            AddColumn("dbo.TimesheetPartEntities", "PartStartTime", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TimesheetPartEntities", "PartEndTime", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetPartEntities", "PartEndTime");
            DropColumn("dbo.TimesheetPartEntities", "PartStartTime");
        }
    }
}
