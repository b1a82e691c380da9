/*
 * Creates the dbo.ImportedFileEntities and dbo.ImportedFileGroupEntities tables. Each file row can
 * point to one group through the nullable ImportedFileGroup_ImportedFileGroupEntityId column. Up
 * adds the tables, the foreign key and its index. Down removes them again, taking the constraint
 * away before any table is dropped.
 */
using System;
using System.Data.Entity.Migrations;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public sealed partial class AddImportedFiles : DbMigration
    {
        public override void Up()
        {
            // The primary key is ImportedFileEntityId rather than the identity column
            // ImportedFileEntityPrimaryKey, so the key value comes from the inserted data and not
            // from the database. The group column is nullable, so a file may belong to no group.
            // An index is added on it for the foreign key.
            CreateTable(
                "dbo.ImportedFileEntities",
                c => new
                    {
                        ImportedFileEntityPrimaryKey = c.Int(nullable: false, identity: true),
                        ImportedFileEntityId = c.Int(nullable: false),
                        Number = c.String(),
                        PointOfImport_PointOfImportId = c.Int(nullable: false),
                        Local = c.Int(nullable: false),
                        ProtocolType = c.Int(nullable: false),
                        DownloadState = c.DateTime(precision: 7, storeType: "datetime2"),
                        DateFrom = c.DateTime(precision: 7, storeType: "datetime2"),
                        DateUntil = c.DateTime(precision: 7, storeType: "datetime2"),
                        LastUpdatedUtc = c.DateTime(precision: 7, storeType: "datetime2"),
                        LastDownloadSaved = c.DateTime(precision: 7, storeType: "datetime2"),
                        PreviousDownload = c.Time(precision: 7),
                        PointOfImport_ImportPointGroupId = c.Int(nullable: false),
                        Type = c.DateTime(precision: 7, storeType: "datetime2"),
                        Value = c.DateTime(precision: 7, storeType: "datetime2"),
                        LockedByDeviceId = c.String(),
                        DownloadRetries = c.String(),
                        ImportedFileGroup_ImportedFileGroupEntityId = c.Int(),
                    })
                .PrimaryKey(t => t.ImportedFileEntityId)
                .ForeignKey("dbo.ImportedFileGroupEntities", t => t.ImportedFileGroup_ImportedFileGroupEntityId)
                .Index(t => t.ImportedFileGroup_ImportedFileGroupEntityId);
            
            // Keyed the same way as the file table: the key is ImportedFileGroupEntityId, supplied
            // with the data, while ImportedFileGroupEntityPrimaryKey is only an identity counter.
            CreateTable(
                "dbo.ImportedFileGroupEntities",
                c => new
                    {
                        ImportedFileGroupEntityPrimaryKey = c.Int(nullable: false, identity: true),
                        ImportedFileGroupEntityId = c.Int(nullable: false),
                        LastSuccessfulContact = c.DateTime(precision: 7, storeType: "datetime2"),
                        LastContact = c.DateTime(precision: 7, storeType: "datetime2"),
                        Description = c.String(),
                        Username = c.String(),
                    })
                .PrimaryKey(t => t.ImportedFileGroupEntityId);
            
        }
        
        /// <summary>
        /// Undoes Up in reverse order.
        /// </summary>
        public override void Down()
        {
            // Removes the constraint first, because the group table cannot be dropped while file
            // rows still reference it.
            DropForeignKey("dbo.ImportedFileEntities", "ImportedFileGroup_ImportedFileGroupEntityId", "dbo.ImportedFileGroupEntities");
            // Drops the index Up created on the foreign key column.
            DropIndex("dbo.ImportedFileEntities", new[] { "ImportedFileGroup_ImportedFileGroupEntityId" });
            // The group table can go first now that no constraint points at it.
            DropTable("dbo.ImportedFileGroupEntities");
            DropTable("dbo.ImportedFileEntities");
        }
    }
}
