/*
 * Moves CalculationDate from TimesheetEntities down to each TimesheetPartEntities row, copying
 * values through the TimesheetEntityId join; Down moves it back up, keeping one date per
 * timesheet.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetPartEntities_add_CalculationDate : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetPartEntities", "CalculationDate", c => c.DateTime(nullable: false));
            // Copies each part's date from its parent timesheet; this has to run before that
            // parent column is dropped below.
            Sql(@"UPDATE TimesheetPart SET TimesheetPart.CalculationDate = Timesheet.CalculationDate
                  FROM TimesheetPartEntities AS TimesheetPart
                    INNER JOIN TimesheetEntities AS Timesheet ON TimesheetPart.TimesheetEntityId = Timesheet.TimesheetEntityId");
            DropColumn("dbo.TimesheetEntities", "CalculationDate");
        }
        
        public override void Down()
        {
            AddColumn("dbo.TimesheetEntities", "CalculationDate", c => c.DateTime(nullable: false));
            // Parts of one timesheet can hold different dates, so the latest wins: parts dated 1
            // and 5 March give the timesheet 5 March.
            Sql(@"UPDATE Timesheet SET Timesheet.CalculationDate = TimesheetPart.CalculationDate
                  FROM TimesheetEntities AS Timesheet
                    INNER JOIN (SELECT TimesheetEntityId, MAX(CalculationDate) AS CalculationDate
                                FROM TimesheetPartEntities GROUP BY TimesheetEntityId) AS TimesheetPart
                      ON TimesheetPart.TimesheetEntityId = Timesheet.TimesheetEntityId");
            DropColumn("dbo.TimesheetPartEntities", "CalculationDate");
        }
    }
}
