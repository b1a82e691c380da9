/*
 * Schema migration that widens the DriverAttestationEntities table with ten columns in Up and
 * removes the same ten in Down, so the two stay exact inverses. Entity Framework runs Up when the
 * migration is applied and Down when it is rolled back; rolling back discards whatever data those
 * columns hold.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DriverAttestation_AddNewColumns : DbMigration
    {
        public override void Up()
        {
            // Activity times are nullable datetime2 with precision 7, so rows that already exist
            // get null rather than a placeholder time.
            AddColumn("dbo.DriverAttestationEntities", "ActivityStartTime", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.DriverAttestationEntities", "ActivityEndTime", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.DriverAttestationEntities", "CreatedPlace", c => c.String());
            AddColumn("dbo.DriverAttestationEntities", "AcceptedPlace", c => c.String());
            // Non-nullable columns on a table that may already hold rows need a value for those
            // rows; with no defaultValue given, Entity Framework's SQL Server generator supplies a
            // type default.
            AddColumn("dbo.DriverAttestationEntities", "CreatedDate", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
            AddColumn("dbo.DriverAttestationEntities", "AcceptedDate", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
            AddColumn("dbo.DriverAttestationEntities", "UseLastActivity", c => c.Boolean(nullable: false));
            AddColumn("dbo.DriverAttestationEntities", "EnglishVersion", c => c.Boolean(nullable: false));
            AddColumn("dbo.DriverAttestationEntities", "Issuer", c => c.String());
            AddColumn("dbo.DriverAttestationEntities", "Position", c => c.String());
        }
        
        public override void Down()
        {
            // Columns are dropped in the reverse order of Up, and any edit to Up must be mirrored
            // here.
            DropColumn("dbo.DriverAttestationEntities", "Position");
            DropColumn("dbo.DriverAttestationEntities", "Issuer");
            DropColumn("dbo.DriverAttestationEntities", "EnglishVersion");
            DropColumn("dbo.DriverAttestationEntities", "UseLastActivity");
            DropColumn("dbo.DriverAttestationEntities", "AcceptedDate");
            DropColumn("dbo.DriverAttestationEntities", "CreatedDate");
            DropColumn("dbo.DriverAttestationEntities", "AcceptedPlace");
            DropColumn("dbo.DriverAttestationEntities", "CreatedPlace");
            DropColumn("dbo.DriverAttestationEntities", "ActivityEndTime");
            DropColumn("dbo.DriverAttestationEntities", "ActivityStartTime");
        }
    }
}
