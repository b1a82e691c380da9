/*
 * Migration that adds three required integer columns: TimesheeteEventForeignWorkTimeSource on
 * dbo.TimesheetEventEntities, and DriverWorkYears on both dbo.TimesheetAmountsEntities and
 * dbo.TimesheetForeignCountryAmountsEntities.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetEventEntity_add_foreignworktime_source : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetEventEntities", "TimesheeteEventForeignWorkTimeSource", c => c.Int(nullable: false));
            // The same column name is added to two tables, so Down has to drop it from each of
            // them.
            AddColumn("dbo.TimesheetAmountsEntities", "DriverWorkYears", c => c.Int(nullable: false));
            AddColumn("dbo.TimesheetForeignCountryAmountsEntities", "DriverWorkYears", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            // Down drops the three columns in the reverse of the order in which Up adds them, and
            // their values are lost.
            DropColumn("dbo.TimesheetForeignCountryAmountsEntities", "DriverWorkYears");
            DropColumn("dbo.TimesheetAmountsEntities", "DriverWorkYears");
            DropColumn("dbo.TimesheetEventEntities", "TimesheeteEventForeignWorkTimeSource");
        }
    }
}
