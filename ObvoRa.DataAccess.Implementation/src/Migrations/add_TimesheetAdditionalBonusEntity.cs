/*
 * Creates a table of described bonus amounts attached to timesheet parts and adds a nullable
 * ComponentName text column to timesheet amount components; Down removes both.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class add_TimesheetAdditionalBonusEntity : DbMigration
    {
        public override void Up()
        {
            // Only TimesheetPartEntityId is backed by a foreign key and an index;
            // CurrencyDictionaryEntityId is a required column with no constraint.
            CreateTable(
                "dbo.TimesheetAdditionalBonusEntities",
                c => new
                    {
                        TimesheetAdditionalBonusEntityId = c.Int(nullable: false, identity: true),
                        Description = c.String(),
                        Amount = c.Decimal(nullable: false, precision: 18, scale: 2),
                        TimesheetPartEntityId = c.Int(nullable: false),
                        CurrencyDictionaryEntityId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.TimesheetAdditionalBonusEntityId)
                .ForeignKey("dbo.TimesheetPartEntities", t => t.TimesheetPartEntityId)
                .Index(t => t.TimesheetPartEntityId);
            
            // Existing component rows get NULL here because the column is nullable.
            AddColumn("dbo.TimesheetAmountComponentEntities", "ComponentName", c => c.String());
        }
        
        /// <summary>
        /// The foreign key and index are dropped before the table, mirroring Up in reverse.
        /// </summary>
        public override void Down()
        {
            DropForeignKey("dbo.TimesheetAdditionalBonusEntities", "TimesheetPartEntityId", "dbo.TimesheetPartEntities");
            DropIndex("dbo.TimesheetAdditionalBonusEntities", new[] { "TimesheetPartEntityId" });
            DropColumn("dbo.TimesheetAmountComponentEntities", "ComponentName");
            DropTable("dbo.TimesheetAdditionalBonusEntities");
        }
    }
}
