/*
 * Creates dbo.SpeedEntries, with one identity-keyed row per reading holding a speed, an accuracy
 * and a time; Down drops it.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class speed : DbMigration
    {
        public override void Up()
        {
            // SpeedInKmh here is an int, so it holds whole kilometres per hour only, unlike
            // TachoDataPoints.SpeedInKmh, which tachograph_speed makes decimal(18,2). All three
            // fields are required.
            CreateTable(
                "dbo.SpeedEntries",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        SpeedInKmh = c.Int(nullable: false),
                        Accuracy = c.Int(nullable: false),
                        Time = c.DateTime(nullable: false, precision: 7),
                    })
                .PrimaryKey(t => t.ID);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.SpeedEntries");
        }
    }
}
