/*
 * Adds a non-nullable boolean IsTypeModified column to both the day template schedule table and
 * the day schedule table; Down removes both columns again.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class DayScheduleEntity_add_IsTypeModified : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DayTemplateScheduleEntities", "IsTypeModified", c => c.Boolean(nullable: false));
            AddColumn("dbo.DayScheduleEntities", "IsTypeModified", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            // Drops run in the reverse order of the adds in Up.
            DropColumn("dbo.DayScheduleEntities", "IsTypeModified");
            DropColumn("dbo.DayTemplateScheduleEntities", "IsTypeModified");
        }
    }
}
