/*
 * Makes PartStartTime and PartEndTime nullable on TimesheetPartEntities, then fills their
 * still-empty values for prepared parts from the parts' start and end timesheet events. When an
 * event holds the minimum DateTime, the value falls back to a month boundary shifted by a few
 * hours.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetPartEntities_PartStartTime_PartEndTime_nullable : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.TimesheetPartEntities", "PartStartTime", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AlterColumn("dbo.TimesheetPartEntities", "PartEndTime", c => c.DateTime(precision: 7, storeType: "datetime2"));
            // Takes the StartTimeTimesheetEvent value for MonthFirstDay. A value of '0001-01-01'
            // becomes MonthFirstDay minus 2 hours for months 4 to 10 and minus 1 hour otherwise,
            // so a first day of month 5 at midnight yields 22:00 on the last day of month 4. With
            // no matching event value the subquery gives NULL and the column stays NULL.
            Sql(@"Update TimesheetPartEntities Set PartStartTime = 
                    (Select Case When DateTimeValue = '0001-01-01' Then (Case When DatePart(MONTH, TimesheetPartEntities.MonthFirstDay) >= 4 AND DatePart(MONTH, TimesheetPartEntities.MonthFirstDay) <= 10 Then DateAdd(HOUR, -2, TimesheetPartEntities.MonthFirstDay) Else DateAdd(HOUR, -1, TimesheetPartEntities.MonthFirstDay) End) Else DateTimeValue End From TimesheetEventValueEntities 
                    Inner Join TimesheetEventEntities On TimesheetEventEntities.TimesheetPartEntityId = TimesheetPartEntities.TimesheetPartEntityId And TimesheetEventEntities.EventTypeName = 'ObvoRa.DataModel.Timesheet.TimesheetEvents.StartTimeTimesheetEvent'
                    Where TimesheetEventValueEntities.TimesheetEventEntityId = TimesheetEventEntities.TimesheetEventEntityId And EventDay = TimesheetPartEntities.MonthFirstDay)
                Where IsPrepared='True' And PartStartTime Is Null");
            // End time reads the EndTimeTimesheetEvent value on the day EOMONTH returns. The
            // fallback is that day at midnight plus 22 hours for months 3 to 9, and plus 23 hours
            // otherwise.
            Sql(@"Update TimesheetPartEntities Set PartEndTime = 
                    (Select Case When DateTimeValue = '0001-01-01' Then (Case When DatePart(MONTH, TimesheetPartEntities.MonthFirstDay) >= 3 AND DatePart(MONTH, TimesheetPartEntities.MonthFirstDay) <= 9 Then DateAdd(HOUR, 22, CONVERT(DATETIME, EOMONTH(TimesheetPartEntities.MonthFirstDay))) Else DateAdd(HOUR, 23, CONVERT(DATETIME, EOMONTH(TimesheetPartEntities.MonthFirstDay))) End) Else DateTimeValue End From TimesheetEventValueEntities 
                    Inner Join TimesheetEventEntities On TimesheetEventEntities.TimesheetPartEntityId = TimesheetPartEntities.TimesheetPartEntityId And TimesheetEventEntities.EventTypeName = 'ObvoRa.DataModel.Timesheet.TimesheetEvents.EndTimeTimesheetEvent'
                    Where TimesheetEventValueEntities.TimesheetEventEntityId = TimesheetEventEntities.TimesheetEventEntityId And EventDay = EOMONTH(TimesheetPartEntities.MonthFirstDay))
                Where IsPrepared='True' And PartEndTime Is Null");
        }
        
        public override void Down()
        {
            // In SQL Server, restoring NOT NULL fails while any row still holds NULL in these
            // columns.
            AlterColumn("dbo.TimesheetPartEntities", "PartEndTime", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
            AlterColumn("dbo.TimesheetPartEntities", "PartStartTime", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
        }
    }
}
