/*
 * Adds a required boolean ReduceBasePaymentOnLeaves column to timesheet configurations and
 * switches it on for all existing rows; Down removes the column.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetConfigurationEntity_add_ReduceBasePaymentOnLeaves : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetConfigurationEntities", "ReduceBasePaymentOnLeaves", c => c.Boolean(nullable: false));
            // Runs only after AddColumn, so every row already present ends up with the value 1.
            Sql("Update dbo.TimesheetConfigurationEntities Set ReduceBasePaymentOnLeaves = 1");
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetConfigurationEntities", "ReduceBasePaymentOnLeaves");
        }
    }
}
