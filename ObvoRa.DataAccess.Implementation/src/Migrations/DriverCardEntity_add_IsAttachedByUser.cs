/*
 * Adds a non-nullable boolean IsAttachedByUser column to DriverCardEntities on upgrade, and Down
 * drops it again, so both directions touch only this one column.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DriverCardEntity_add_IsAttachedByUser : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverCardEntities", "IsAttachedByUser", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverCardEntities", "IsAttachedByUser");
        }
    }
}
