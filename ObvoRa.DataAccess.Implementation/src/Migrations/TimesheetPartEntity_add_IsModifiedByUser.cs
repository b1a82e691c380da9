/*
 * Adds two non-nullable flags to timesheet parts, one for the leave amount and one for the sick
 * leave amount; Down drops them in reverse order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetPartEntity_add_IsModifiedByUser : DbMigration
    {
        public override void Up()
        {
            // No Sql step follows, so existing rows keep whatever value the column receives as it
            // is added.
            AddColumn("dbo.TimesheetPartEntities", "IsLeaveAmountModifiedByUser", c => c.Boolean(nullable: false));
            AddColumn("dbo.TimesheetPartEntities", "IsSickLeaveAmountModifiedByUser", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetPartEntities", "IsSickLeaveAmountModifiedByUser");
            DropColumn("dbo.TimesheetPartEntities", "IsLeaveAmountModifiedByUser");
        }
    }
}
