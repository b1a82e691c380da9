/*
 * Creates dbo.TimesheetAdditionalBonusDefaultRatesEntities, holding a default decimal value keyed
 * by an integer bonus type, and Down drops it.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class add_TimesheetAdditionalBonusDefaultRatesEntity : DbMigration
    {
        public override void Up()
        {
            // The database assigns the identity key. decimal(18,2) keeps up to 16 digits before
            // the point and two after, so 1234.5 is stored as 1234.50.
            CreateTable(
                "dbo.TimesheetAdditionalBonusDefaultRatesEntities",
                c => new
                    {
                        TimesheetAdditionalBonusDefaultRatesEntityId = c.Int(nullable: false, identity: true),
                        DefaultValue = c.Decimal(nullable: false, precision: 18, scale: 2),
                        TimesheetAdditionalBonusType = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.TimesheetAdditionalBonusDefaultRatesEntityId);
            
        }
        
        public override void Down()
        {
            // Dropping the table discards every stored default rate.
            DropTable("dbo.TimesheetAdditionalBonusDefaultRatesEntities");
        }
    }
}
