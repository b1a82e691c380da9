/*
 * Adds a required boolean column NotPaidLeaveAlywasReducePayment to timesheet configurations and
 * turns it on for every existing row; Down drops the column.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetConfigurationEntity_add_NotPaidLeaveAlywasReducePayment : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetConfigurationEntities", "NotPaidLeaveAlywasReducePayment", c => c.Boolean(nullable: false));
            // This runs after AddColumn, so every row that received the default false is set to 1
            // (true).
            Sql("Update dbo.TimesheetConfigurationEntities Set NotPaidLeaveAlywasReducePayment = 1");
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetConfigurationEntities", "NotPaidLeaveAlywasReducePayment");
        }
    }
}
