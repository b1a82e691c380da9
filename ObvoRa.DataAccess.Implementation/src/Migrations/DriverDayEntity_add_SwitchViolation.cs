/*
 * Adds a required Boolean column SwitchViolation to the DriverDayEntities table on upgrade, and
 * drops it with its stored values on downgrade.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DriverDayEntity_add_SwitchViolation : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverDayEntities", "SwitchViolation", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverDayEntities", "SwitchViolation");
        }
    }
}
