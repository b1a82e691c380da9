/*
 * Schema migration that creates the ExportRecordEntities table and adds a nullable TmsTripId
 * column to TripEntities. Down removes both in the opposite order, which returns the schema to its
 * prior state.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ExportRecordEntity_add : DbMigration
    {
        public override void Up()
        {
            // The key is a database-generated long identity. Both date columns are nullable
            // datetime2, so a row may have no timestamps.
            CreateTable(
                "dbo.ExportRecordEntities",
                c => new
                    {
                        ExportRecordEntityId = c.Long(nullable: false, identity: true),
                        Count = c.Long(nullable: false),
                        DomainEvetType = c.Int(nullable: false),
                        MasterReferenceType = c.Int(nullable: false),
                        ExportResult = c.Int(nullable: false),
                        ExportChannel = c.Int(nullable: false),
                        RelatedUsername = c.String(),
                        DateCreated = c.DateTime(precision: 7, storeType: "datetime2"),
                        ChangedDate = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.ExportRecordEntityId);
            
            // The column is nullable, so existing trip rows just get null and no default value is
            // needed.
            AddColumn("dbo.TripEntities", "TmsTripId", c => c.Long());
        }
        
        /// <summary>
        /// Undoes Up in reverse order: the column goes first, then the table.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.TripEntities", "TmsTripId");
            DropTable("dbo.ExportRecordEntities");
        }
    }
}
