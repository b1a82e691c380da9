/*
 * Replaces the free-text BonusName column of dbo.TimesheetAdditionalBonusEntities with an integer
 * BonusType.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetAdditionalBonusEntity_add_BonusType : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetAdditionalBonusEntities", "BonusType", c => c.Int(nullable: false));
            // Nothing is copied from BonusName into BonusType, so stored names are discarded.
            DropColumn("dbo.TimesheetAdditionalBonusEntities", "BonusName");
        }
        
        public override void Down()
        {
            // BonusName comes back empty and nullable, and earlier text is not restored.
            AddColumn("dbo.TimesheetAdditionalBonusEntities", "BonusName", c => c.String());
            DropColumn("dbo.TimesheetAdditionalBonusEntities", "BonusType");
        }
    }
}
