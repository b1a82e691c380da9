/*
 * Adds a required CalculationDate column to the timesheet table and fills it from each row's
 * Modified value. Down drops the column.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetEntity_add_calculation_date : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetEntities", "CalculationDate", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
            // This copies Modified into every existing row. Old timesheets then carry a real date
            // instead of the value the add step gave them.
            Sql("Update dbo.TimesheetEntities Set CalculationDate = Modified");
        }

        public override void Down()
        {
            DropColumn("dbo.TimesheetEntities", "CalculationDate");
        }
    }
}
