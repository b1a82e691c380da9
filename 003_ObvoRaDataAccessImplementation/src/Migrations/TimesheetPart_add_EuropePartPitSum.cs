using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class TimesheetPart_add_EuropePartPitSum : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetPartEntities", "EuropePartsPitSum", c => c.Decimal(precision: 18, scale: 2));
            DropColumn("dbo.TimesheetPartEntities", "EuropePartsDuration");
        }
        
        public override void Down()
        {
            AddColumn("dbo.TimesheetPartEntities", "EuropePartsDuration", c => c.Decimal(precision: 18, scale: 2));
            DropColumn("dbo.TimesheetPartEntities", "EuropePartsPitSum");
        }
    }
}
