/*
 * Adds a required IsEndContractPart flag to TimesheetAmountsEntities, and Down drops it along with
 * its values.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetAmounts_add_IsEndContractPart : DbMigration
    {
        public override void Up()
        {
            // No data update follows, so existing rows keep false, the default for a non-nullable
            // boolean.
            AddColumn("dbo.TimesheetAmountsEntities", "IsEndContractPart", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetAmountsEntities", "IsEndContractPart");
        }
    }
}
