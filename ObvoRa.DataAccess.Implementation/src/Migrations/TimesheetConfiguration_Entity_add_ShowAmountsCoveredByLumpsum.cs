/*
 * Up adds a required boolean column to dbo.TimesheetConfigurationEntities, and Down drops it.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetConfiguration_Entity_add_ShowAmountsCoveredByLumpsum : DbMigration
    {
        public override void Up()
        {
            // The default of true fills rows that already exist, which a non-nullable column added
            // to a populated table needs.
            AddColumn("dbo.TimesheetConfigurationEntities", "ShowAmountsCoveredByLumpsum", c => c.Boolean(nullable: false, defaultValue: true));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetConfigurationEntities", "ShowAmountsCoveredByLumpsum");
        }
    }
}
