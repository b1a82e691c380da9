/*
 * Migration that adds an integer RatePrecision column to
 * dbo.TimesheetAmountsForeignCountryComponentEntities, changes RateValue to decimal(18,4) and sets
 * RatePrecision to 2 on every row.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetAmountsForeignCountryComponentEntity_add_precision : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetAmountsForeignCountryComponentEntities", "RatePrecision", c => c.Int(nullable: false));
            AlterColumn("dbo.TimesheetAmountsForeignCountryComponentEntities", "RateValue", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            // This update needs RatePrecision to exist already, so it has to stay after the
            // AddColumn.
            Sql("Update dbo.TimesheetAmountsForeignCountryComponentEntities Set RatePrecision = 2");
        }
        
        public override void Down()
        {
            // Narrowing to scale 2 drops the digits after the second decimal place, so for example
            // 1.2345 keeps only 1.23.
            AlterColumn("dbo.TimesheetAmountsForeignCountryComponentEntities", "RateValue", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            DropColumn("dbo.TimesheetAmountsForeignCountryComponentEntities", "RatePrecision");
        }
    }
}
