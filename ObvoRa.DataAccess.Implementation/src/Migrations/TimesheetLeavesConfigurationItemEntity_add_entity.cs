/*
 * Creates the TimesheetLeavesConfigurationItemEntities table, keyed by an identity long. Each row
 * holds a short leave item id, three flags, an illness code, an optional validity range and texts.
 * Down drops the whole table.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetLeavesConfigurationItemEntity_add_entity : DbMigration
    {
        public override void Up()
        {
            // ValidFrom and ValidTo are nullable datetime2 columns with precision 7. Name and
            // ToolTip are nullable strings with no length limit. No foreign key or index is
            // declared on TimesheetLeavesItemId.
            CreateTable(
                "dbo.TimesheetLeavesConfigurationItemEntities",
                c => new
                    {
                        TimesheetLeavesConfigurationItemEntityId = c.Long(nullable: false, identity: true),
                        TimesheetLeavesItemId = c.Short(nullable: false),
                        TakenAs100PercentDay = c.Boolean(nullable: false),
                        DoesResetSickLeaveCounter = c.Boolean(nullable: false),
                        IsAlwaysPaidWork = c.Boolean(nullable: false),
                        DicIllnessCode = c.Int(nullable: false),
                        ValidFrom = c.DateTime(precision: 7, storeType: "datetime2"),
                        ValidTo = c.DateTime(precision: 7, storeType: "datetime2"),
                        Name = c.String(),
                        ToolTip = c.String(),
                    })
                .PrimaryKey(t => t.TimesheetLeavesConfigurationItemEntityId);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.TimesheetLeavesConfigurationItemEntities");
        }
    }
}
