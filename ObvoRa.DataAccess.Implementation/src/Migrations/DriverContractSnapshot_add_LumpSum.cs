/*
 * Adds two child tables that hang rate rows off dbo.DriverContractSnapshotEntities: one for
 * additional rates and one for lump-sum rates. Up gives each table an identity key, a cascading
 * foreign key to the parent and an index on that column, and Down removes them again.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DriverContractSnapshot_add_LumpSum : DbMigration
    {
        /// <summary>
        /// Neither new table references the other, so their order here is free, but the parent
        /// snapshot table must already exist when this runs.
        /// </summary>
        public override void Up()
        {
            // Each additional rate row names a service, an optional price and a required priority,
            // and deleting a parent snapshot also deletes its rows through the cascade.
            CreateTable(
                "dbo.DriverAdditionalRateSnapshotEntities",
                c => new
                    {
                        DriverAdditionalRateSnapshotEntityId = c.Int(nullable: false, identity: true),
                        ServiceId = c.Int(nullable: false),
                        BillingPrice = c.Decimal(precision: 18, scale: 2),
                        Priority = c.Int(nullable: false),
                        DriverContractSnapshotEntity_TimesheetAmountsEntityId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.DriverAdditionalRateSnapshotEntityId)
                .ForeignKey("dbo.DriverContractSnapshotEntities", t => t.DriverContractSnapshotEntity_TimesheetAmountsEntityId, cascadeDelete: true)
                .Index(t => t.DriverContractSnapshotEntity_TimesheetAmountsEntityId);
            
            // Lump-sum rows carry a distance band whose minimum may be null but whose maximum is
            // required, and prices are decimal(18,2), so values keep two decimal places.
            CreateTable(
                "dbo.DriverLumpSumRateSnapshotEntities",
                c => new
                    {
                        DriverLumpSumRateSnapshotEntityId = c.Int(nullable: false, identity: true),
                        ServiceId = c.Int(nullable: false),
                        BillingPrice = c.Decimal(precision: 18, scale: 2),
                        MileagePartMinDistance = c.Long(),
                        MileagePartMaxDistance = c.Long(nullable: false),
                        DriverContractSnapshotEntity_TimesheetAmountsEntityId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.DriverLumpSumRateSnapshotEntityId)
                .ForeignKey("dbo.DriverContractSnapshotEntities", t => t.DriverContractSnapshotEntity_TimesheetAmountsEntityId, cascadeDelete: true)
                .Index(t => t.DriverContractSnapshotEntity_TimesheetAmountsEntityId);
            
        }
        
        public override void Down()
        {
            // Foreign keys and indexes are dropped before their tables, undoing Up, and the parent
            // table is left in place.
            DropForeignKey("dbo.DriverLumpSumRateSnapshotEntities", "DriverContractSnapshotEntity_TimesheetAmountsEntityId", "dbo.DriverContractSnapshotEntities");
            DropForeignKey("dbo.DriverAdditionalRateSnapshotEntities", "DriverContractSnapshotEntity_TimesheetAmountsEntityId", "dbo.DriverContractSnapshotEntities");
            DropIndex("dbo.DriverLumpSumRateSnapshotEntities", new[] { "DriverContractSnapshotEntity_TimesheetAmountsEntityId" });
            DropIndex("dbo.DriverAdditionalRateSnapshotEntities", new[] { "DriverContractSnapshotEntity_TimesheetAmountsEntityId" });
            DropTable("dbo.DriverLumpSumRateSnapshotEntities");
            DropTable("dbo.DriverAdditionalRateSnapshotEntities");
        }
    }
}
