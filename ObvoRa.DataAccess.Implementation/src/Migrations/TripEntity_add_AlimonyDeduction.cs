/*
 * Adds a required AlimonyDeduction amount column to the trip table; Down drops it again.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TripEntity_add_AlimonyDeduction : DbMigration
    {
        public override void Up()
        {
            // Precision 18 and scale 2 allow 16 digits before the decimal point and two after.
            AddColumn("dbo.TripEntities", "AlimonyDeduction", c => c.Decimal(nullable: false, precision: 18, scale: 2));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TripEntities", "AlimonyDeduction");
        }
    }
}
