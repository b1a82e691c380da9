/*
 * Renames the Vehicle_ID1 link of dbo.TachoDataPoints to Vehicle_ID and adds required integer
 * Latitude and Longitude columns. Down drops the coordinates first and then restores the old
 * names.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class tachograph_updated_lat_lon : DbMigration
    {
        public override void Up()
        {
            RenameColumn(table: "dbo.TachoDataPoints", name: "Vehicle_ID1", newName: "Vehicle_ID");
            // The index keeps the IX_ plus column-name form, so it is renamed together with its
            // column to keep the two names matching.
            RenameIndex(table: "dbo.TachoDataPoints", name: "IX_Vehicle_ID1", newName: "IX_Vehicle_ID");
            AddColumn("dbo.TachoDataPoints", "Latitude", c => c.Int(nullable: false));
            AddColumn("dbo.TachoDataPoints", "Longitude", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TachoDataPoints", "Longitude");
            DropColumn("dbo.TachoDataPoints", "Latitude");
            RenameIndex(table: "dbo.TachoDataPoints", name: "IX_Vehicle_ID", newName: "IX_Vehicle_ID1");
            RenameColumn(table: "dbo.TachoDataPoints", name: "Vehicle_ID", newName: "Vehicle_ID1");
        }
    }
}
