/*
 * Adds a required SettlementMonth to trips, fills it from CalculationDate, and drops it on
 * rollback.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TripEntity_add_SettlementMonth : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TripEntities", "SettlementMonth", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
            // Counting the month boundaries since year 1 and adding them back truncates to the
            // start of the month, so the 19th at 13:05 becomes the 1st at 00:00. The CAST keeps
            // year 1 inside the range of the date type.
            Sql("Update dbo.TripEntities Set SettlementMonth = DATEADD(month, DATEDIFF(month, '0001-01-01 00:00:00.0000000', CalculationDate), CAST('0001-01-01 00:00:00.0000000' AS DATETIME2))");
        }
        
        public override void Down()
        {
            DropColumn("dbo.TripEntities", "SettlementMonth");
        }
    }
}
