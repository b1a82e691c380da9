/*
 * Adds a required IsSetByUser flag to dbo.TimesheetEventReturnedOvertimeDetailsEntities; Down
 * removes it.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetEventReturnedOvertimeDetailsEntity_add_IsSetByUser : DbMigration
    {
        public override void Up()
        {
            // The false default fills existing rows, which lets a NOT NULL column be added.
            AddColumn("dbo.TimesheetEventReturnedOvertimeDetailsEntities", "IsSetByUser", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetEventReturnedOvertimeDetailsEntities", "IsSetByUser");
        }
    }
}
