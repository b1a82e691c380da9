/*
 * Entity Framework 6 code-first migration that creates a calibration data table tied to vehicle
 * identification rows and adds a nullable calibration date column to those rows. Up applies both
 * changes and Down removes them again. The designer part of the same partial class supplies the
 * migration Id and reads the Target model snapshot from resources.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class VehicleCalibrationDate : DbMigration
    {
        public override void Up()
        {
            // Each calibration row must point to one existing vehicle identification row through a
            // non-nullable foreign key, which is also indexed. Of the date columns, only
            // LastAlignmentDate and UpdateDate accept NULL. All of them use datetime2 with
            // precision 7.
            CreateTable(
                "dbo.VehicleCalibrationDataEntities",
                c => new
                    {
                        VehicleCalibrationDataEntityId = c.Int(nullable: false, identity: true),
                        VehicleIdentificationEntityId = c.Int(nullable: false),
                        WorkshopName = c.String(),
                        WorkshopAddress = c.String(),
                        WorkshopCardType = c.Int(nullable: false),
                        WorkshopCardIssuingMemberState = c.Int(nullable: false),
                        WorkshopCardNumber = c.String(),
                        WorkshopCardExpiryDate = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        VehicleIdentificationNumber = c.String(),
                        VehicleRegistrationNation = c.Int(nullable: false),
                        VehicleRegistrationNumber = c.String(),
                        VehicleCharacteristicConstant = c.Int(nullable: false),
                        ConstantOfRecordingEquipment = c.Int(nullable: false),
                        TyreCircumference = c.Int(nullable: false),
                        TyreSize = c.String(),
                        AuthorisedSpeed = c.Int(nullable: false),
                        OldOdometerValue = c.Int(nullable: false),
                        NewOdometerValue = c.Int(nullable: false),
                        OldTimeValue = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        NewTimeValue = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        NextCalibrationDate = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        CalibrationPurpose = c.Int(nullable: false),
                        LastAlignmentDate = c.DateTime(precision: 7, storeType: "datetime2"),
                        UpdateDate = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.VehicleCalibrationDataEntityId)
                .ForeignKey("dbo.VehicleIdentificationEntities", t => t.VehicleIdentificationEntityId)
                .Index(t => t.VehicleIdentificationEntityId);
            
            // The column is nullable, so existing vehicle identification rows receive NULL and no
            // default value is needed.
            AddColumn("dbo.VehicleIdentificationEntities", "CalibrationDate", c => c.DateTime(precision: 7, storeType: "datetime2"));
        }
        
        /// <summary>
        /// Reverses Up step by step: the foreign key and index on the calibration table are removed
        /// first, then the added column, and the table is dropped last.
        /// </summary>
        public override void Down()
        {
            DropForeignKey("dbo.VehicleCalibrationDataEntities", "VehicleIdentificationEntityId", "dbo.VehicleIdentificationEntities");
            DropIndex("dbo.VehicleCalibrationDataEntities", new[] { "VehicleIdentificationEntityId" });
            DropColumn("dbo.VehicleIdentificationEntities", "CalibrationDate");
            // The table is dropped only after its constraint and index have already been removed
            // above.
            DropTable("dbo.VehicleCalibrationDataEntities");
        }
    }
}
