/*
 * Makes TripItemEntities.DestinationCountryId nullable and adds the required int column Source to
 * TimesheetEventCountryVisitEntities. Down reverses both changes.
 */
using System.Data.Entity.Migrations;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public partial class TripItemEntity_DestinationCountry_nullable : DbMigration
    {
        public override void Up()
        {
            // SQL Server will not alter a column that an index depends on, so the index is dropped
            // first and recreated after AlterColumn.
            DropIndex("dbo.TripItemEntities", new[] { "DestinationCountryId" });
            AddColumn("dbo.TimesheetEventCountryVisitEntities", "Source", c => c.Int(nullable: false));
            AlterColumn("dbo.TripItemEntities", "DestinationCountryId", c => c.Int());
            CreateIndex("dbo.TripItemEntities", "DestinationCountryId");
        }
        
        public override void Down()
        {
            DropIndex("dbo.TripItemEntities", new[] { "DestinationCountryId" });
            // Making the column non-nullable again fails if any trip item holds a null
            // DestinationCountryId.
            AlterColumn("dbo.TripItemEntities", "DestinationCountryId", c => c.Int(nullable: false));
            DropColumn("dbo.TimesheetEventCountryVisitEntities", "Source");
            CreateIndex("dbo.TripItemEntities", "DestinationCountryId");
        }
    }
}
