/*
 * Makes TachoDataPoints.SpeedInKmh decimal(18,2); rolling back turns it into an int again, so a
 * value such as 57.25 loses its fraction.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class tachograph_speed : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.TachoDataPoints", "SpeedInKmh", c => c.Decimal(nullable: false, precision: 18, scale: 2));
        }
        
        public override void Down()
        {
            AlterColumn("dbo.TachoDataPoints", "SpeedInKmh", c => c.Int(nullable: false));
        }
    }
}
