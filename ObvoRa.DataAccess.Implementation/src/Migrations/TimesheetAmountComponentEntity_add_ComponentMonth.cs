/*
 * Adds a nullable datetime2(7) ComponentMonth column to dbo.TimesheetAmountComponentEntities, so
 * existing rows get null. Down drops the column together with any values stored in it.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetAmountComponentEntity_add_ComponentMonth : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetAmountComponentEntities", "ComponentMonth", c => c.DateTime(precision: 7, storeType: "datetime2"));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetAmountComponentEntities", "ComponentMonth");
        }
    }
}
