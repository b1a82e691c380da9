using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public sealed partial class TimesheetPart_TripCosts : DbMigration
    {
        public override void Up()
        {
            // Required column with two decimal places, unlike the nullable timesheet amounts added
            // elsewhere.
            AddColumn("dbo.TimesheetPartEntities", "TripCosts", c => c.Decimal(nullable: false, precision: 18, scale: 2));
        }
        
        public override void Down()
        {
            // Rolling back discards stored trip costs.
            DropColumn("dbo.TimesheetPartEntities", "TripCosts");
        }
    }
}
