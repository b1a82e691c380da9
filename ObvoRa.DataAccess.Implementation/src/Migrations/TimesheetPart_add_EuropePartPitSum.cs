using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public sealed partial class TimesheetPart_add_EuropePartPitSum : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetPartEntities", "EuropePartsPitSum", c => c.Decimal(precision: 18, scale: 2));
            // Duration values are dropped, not copied into the new sum column.
            DropColumn("dbo.TimesheetPartEntities", "EuropePartsDuration");
        }
        
        public override void Down()
        {
            // Restores the column empty; the dropped durations are not recovered.
            AddColumn("dbo.TimesheetPartEntities", "EuropePartsDuration", c => c.Decimal(precision: 18, scale: 2));
            DropColumn("dbo.TimesheetPartEntities", "EuropePartsPitSum");
        }
    }
}
