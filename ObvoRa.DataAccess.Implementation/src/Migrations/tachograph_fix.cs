/*
 * Reshapes the card and data point tables. It adds a nullable Label to DriverCards and drops its
 * ExpiryDate. It also gives TachoDataPoints a second pair of nullable card and vehicle links,
 * DriverCard_ID1 and Vehicle_ID1, each with its own index and foreign key. Down reverses every
 * step in the opposite order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class tachograph_fix : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverCards", "Label", c => c.String());
            AddColumn("dbo.TachoDataPoints", "DriverCard_ID1", c => c.Int());
            AddColumn("dbo.TachoDataPoints", "Vehicle_ID1", c => c.Int());
            // EF names these indexes IX_ plus the column name, which is why
            // tachograph_updated_lat_lon later renames IX_Vehicle_ID1.
            CreateIndex("dbo.TachoDataPoints", "DriverCard_ID1");
            CreateIndex("dbo.TachoDataPoints", "Vehicle_ID1");
            // Each new link references the ID column, so a non-null DriverCard_ID1 or Vehicle_ID1
            // value must match an existing row in the target table.
            AddForeignKey("dbo.TachoDataPoints", "DriverCard_ID1", "dbo.DriverCards", "ID");
            AddForeignKey("dbo.TachoDataPoints", "Vehicle_ID1", "dbo.Vehicles", "ID");
            // Dropping ExpiryDate deletes the stored dates; Down adds the column back but cannot
            // bring those values back.
            DropColumn("dbo.DriverCards", "ExpiryDate");
        }
        
        public override void Down()
        {
            // The re-added ExpiryDate is required, so rows already in DriverCards need some value
            // for it.
            AddColumn("dbo.DriverCards", "ExpiryDate", c => c.DateTime(nullable: false, precision: 7));
            DropForeignKey("dbo.TachoDataPoints", "Vehicle_ID1", "dbo.Vehicles");
            DropForeignKey("dbo.TachoDataPoints", "DriverCard_ID1", "dbo.DriverCards");
            DropIndex("dbo.TachoDataPoints", new[] { "Vehicle_ID1" });
            DropIndex("dbo.TachoDataPoints", new[] { "DriverCard_ID1" });
            DropColumn("dbo.TachoDataPoints", "Vehicle_ID1");
            DropColumn("dbo.TachoDataPoints", "DriverCard_ID1");
            DropColumn("dbo.DriverCards", "Label");
        }
    }
}
