using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public sealed partial class TripNewFields : DbMigration
    {
        public override void Up()
        {
            // Not nullable, so existing accommodation rows must receive a value when it is added.
            AddColumn("dbo.TripAccommodationEntities", "IsOnRegularRest", c => c.Boolean(nullable: false));
            AddColumn("dbo.TimesheetPartEntities", "ForeignTripsAmount", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("dbo.TimesheetPartEntities", "EuropePartsSum", c => c.Decimal(precision: 18, scale: 2));
            // TimesheetPart_add_EuropePartPitSum later drops this column again.
            AddColumn("dbo.TimesheetPartEntities", "EuropePartsDuration", c => c.Decimal(precision: 18, scale: 2));
        }
        
        public override void Down()
        {
            // Drops run in reverse order of Up.
            DropColumn("dbo.TimesheetPartEntities", "EuropePartsDuration");
            DropColumn("dbo.TimesheetPartEntities", "EuropePartsSum");
            DropColumn("dbo.TimesheetPartEntities", "ForeignTripsAmount");
            DropColumn("dbo.TripAccommodationEntities", "IsOnRegularRest");
        }
    }
}
