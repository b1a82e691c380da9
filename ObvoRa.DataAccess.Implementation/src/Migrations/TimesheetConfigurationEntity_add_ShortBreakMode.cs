/*
 * Adds the integer ShortBreakMode column to dbo.TimesheetConfigurationEntities as non-nullable
 * with a default of 0, so every existing row gets 0. Down drops it along with the stored values.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetConfigurationEntity_add_ShortBreakMode : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetConfigurationEntities", "ShortBreakMode", c => c.Int(nullable: false, defaultValue: 0));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetConfigurationEntities", "ShortBreakMode");
        }
    }
}
