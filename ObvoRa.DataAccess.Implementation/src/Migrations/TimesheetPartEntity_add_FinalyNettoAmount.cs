/*
 * Adds a nullable final netto column to timesheet parts and fills it from the existing calculated
 * netto; Down drops it.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetPartEntity_add_FinalyNettoAmount : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetPartEntities", "FinalNettoAmount", c => c.Decimal(precision: 18, scale: 2));
            // Must follow the AddColumn; every row copies CalculatedNetto, so a NULL there stays
            // NULL.
            Sql("Update dbo.TimesheetPartEntities Set FinalNettoAmount = CalculatedNetto");
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetPartEntities", "FinalNettoAmount");
        }
    }
}
