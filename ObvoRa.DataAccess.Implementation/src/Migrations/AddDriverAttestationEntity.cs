/*
 * Creates the table that holds per-driver attestation periods, with their local and intercity
 * vehicle counts, each linked to an existing driver row, and removes it again on rollback.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddDriverAttestationEntity : DbMigration
    {
        public override void Up()
        {
            // The driver key is required and indexed, so each attestation belongs to one row in
            // dbo.DriverEntities, which must already exist; ModifyDate alone is pinned to the
            // datetime2 store type.
            CreateTable(
                "dbo.DriverAttestationEntities",
                c => new
                    {
                        DriverAttestationEntityId = c.Int(nullable: false, identity: true),
                        StartDate = c.DateTime(nullable: false, precision: 7),
                        EndDate = c.DateTime(nullable: false, precision: 7),
                        LocalVehicleCount = c.Int(nullable: false),
                        IntercityVehicleCount = c.Int(nullable: false),
                        CreatedDate = c.DateTime(precision: 7),
                        ModifyDate = c.DateTime(precision: 7, storeType: "datetime2"),
                        DriverEntityId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.DriverAttestationEntityId)
                .ForeignKey("dbo.DriverEntities", t => t.DriverEntityId)
                .Index(t => t.DriverEntityId);
        }
        
        public override void Down()
        {
            // Rollback undoes Up in reverse order: the foreign key first, then its index, then the
            // table itself.
            DropForeignKey("dbo.DriverAttestationEntities", "DriverEntityId", "dbo.DriverEntities");
            DropIndex("dbo.DriverAttestationEntities", new[] { "DriverEntityId" });
            DropTable("dbo.DriverAttestationEntities");
        }
    }
}
