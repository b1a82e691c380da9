/*
 * An Entity Framework 6 migration that adds a ViolationEntities table, where each row belongs to
 * one driver, and removes it again on rollback. Up creates the table, its key, its link to
 * DriverEntities and an index on that link. Down undoes these steps in the reverse order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddViolations : DbMigration
    {
        public override void Up()
        {
            // ViolationEntityId is filled by the database. DriverEntityId must point at an
            // existing DriverEntities row. TimeStartManualValue and TimeEndManualValue are the
            // only date columns that accept null, while every other non-string column is required.
            CreateTable(
                "dbo.ViolationEntities",
                c => new
                    {
                        ViolationEntityId = c.Int(nullable: false, identity: true),
                        DriverEntityId = c.Int(nullable: false),
                        TimeStart = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        TimeEnd = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        LengthMs = c.Time(nullable: false, precision: 7),
                        ImportFileMd5 = c.Int(nullable: false),
                        Description = c.String(),
                        OriginalInformation = c.String(),
                        MileageStart = c.Decimal(nullable: false, precision: 18, scale: 2),
                        MileageEnd = c.Decimal(nullable: false, precision: 18, scale: 2),
                        TimeStartManualValue = c.DateTime(precision: 7, storeType: "datetime2"),
                        TimeEndManualValue = c.DateTime(precision: 7, storeType: "datetime2"),
                        ResolvingUserNote = c.String(),
                        ResolvingUserName = c.String(),
                    })
                .PrimaryKey(t => t.ViolationEntityId)
                .ForeignKey("dbo.DriverEntities", t => t.DriverEntityId)
                .Index(t => t.DriverEntityId);
            
        }
        
        public override void Down()
        {
            // Down reverses Up. It drops the foreign key constraint first, then the index on
            // DriverEntityId, then the table, so all violation rows are lost.
            DropForeignKey("dbo.ViolationEntities", "DriverEntityId", "dbo.DriverEntities");
            DropIndex("dbo.ViolationEntities", new[] { "DriverEntityId" });
            DropTable("dbo.ViolationEntities");
        }
    }
}
