/*
 * Creates dbo.ServiceEventRecords, a single flat table with many optional columns, and drops it on
 * rollback. The event migration later renames its EventType column to Before_EventType and adds
 * the larger dbo.Event beside it. As a result, the column names below are not all current once
 * that migration has run.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class tachograph_event : DbMigration
    {
        /// <summary>
        /// Up only creates the table and reads or moves no existing data. It fails if
        /// dbo.ServiceEventRecords already exists.
        /// </summary>
        public override void Up()
        {
            // Nullable columns are the ones without nullable: false. These are PurgeDate, the
            // card-number, name, language and worker-type strings, the nationality and
            // member-state ints, the expiry dates, ClockBeforeAdjust, ClockAfterAdjust,
            // LastCalibration and the two DriverActivity fields. Every other int is required, such
            // as SpeedingEventDuration, CalibratedCoefficient or RubberTyreCircumference, so a row
            // must store a number there even for an event that has no such value. Latitude and
            // Longitude are plain ints, not decimals. The table has no foreign keys, so card
            // numbers and VINs are stored as copied strings.
            CreateTable(
                "dbo.ServiceEventRecords",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        EventType = c.Int(nullable: false),
                        EventDetectionTime = c.DateTime(nullable: false, precision: 7),
                        PurgeDate = c.DateTime(precision: 7),
                        OldDriverCardNo = c.String(),
                        NewDriverCardNo = c.String(),
                        EventRecordPurpose = c.Int(nullable: false),
                        RegisteringUserType = c.Int(nullable: false),
                        RecordingAuthorityType = c.Int(nullable: false),
                        CardGenerationOfDriver = c.Int(nullable: false),
                        SpeedingEventDuration = c.Int(nullable: false),
                        Latitude = c.Int(nullable: false),
                        Longitude = c.Int(nullable: false),
                        PowerLossInterruptReason = c.Int(nullable: false),
                        ControlType = c.Int(nullable: false),
                        Before_DriverCardFirstName = c.String(),
                        Before_DriverCardSurname = c.String(),
                        Before_DriverCardHolderNationality = c.Int(),
                        Before_CardLanguage = c.String(),
                        Before_DriverCardNo = c.String(),
                        Before_CardIssuingMemberState = c.Int(),
                        Before_DriverCardExpiryDate = c.DateTime(precision: 7),
                        Before_CardWorkerTypeCode = c.String(),
                        Before_WorkerGroupType = c.Int(nullable: false),
                        Before_Age = c.Int(nullable: false),
                        After_DriverCardFirstName = c.String(),
                        After_DriverCardSurname = c.String(),
                        After_DriverCardHolderNationality = c.Int(),
                        After_CardLanguage = c.String(),
                        After_DriverCardNo = c.String(),
                        After_CardIssuingMemberState = c.Int(),
                        After_DriverCardExpiryDate = c.DateTime(precision: 7),
                        After_CardWorkerTypeCode = c.String(),
                        After_WorkerGroupType = c.Int(nullable: false),
                        After_Age = c.Int(nullable: false),
                        Extra_VIN = c.String(),
                        Extra_RegPlate = c.String(),
                        Extra_Country = c.Int(),
                        Extra_Region = c.Int(),
                        Extra_Name = c.String(),
                        Extra_Text = c.String(),
                        DataType = c.Int(nullable: false),
                        ClockBeforeAdjust = c.DateTime(precision: 7),
                        ClockAfterAdjust = c.DateTime(precision: 7),
                        LastCalibratedDistance = c.Int(nullable: false),
                        OdometerBeforeAdjust = c.Int(nullable: false),
                        OdometerAfterAdjust = c.Int(nullable: false),
                        LastCalibration = c.DateTime(precision: 7),
                        SpeedVehicleNotCalibrated = c.Int(nullable: false),
                        Before_SpeedAuthorisedStatus = c.Int(nullable: false),
                        Before_SpeedCalibrationStatus = c.Int(nullable: false),
                        After_SpeedAuthorisedStatus = c.Int(nullable: false),
                        After_SpeedCalibrationStatus = c.Int(nullable: false),
                        Calibration_VIN = c.String(),
                        Calibration_RegPlate = c.String(),
                        Calibration_PurposeOfCalibration = c.Int(nullable: false),
                        Calibration_SpeedSensorSerialNumber = c.String(),
                        Calibration_SpeedAuthorisedStatus = c.Int(nullable: false),
                        Calibration_SpeedCalibrationStatus = c.Int(nullable: false),
                        Calibration_WorkshopCardNo = c.String(),
                        Calibration_WorkshopCardExpiryDate = c.DateTime(precision: 7),
                        Calibration_WorkshopCardHolderNationality = c.Int(),
                        Calibration_WorkshopCardIssuingMemberState = c.Int(),
                        Calibration_WorkshopCardLanguage = c.String(),
                        Calibration_WorkshopCardSurname = c.String(),
                        Calibration_WorkshopCardFirstName = c.String(),
                        Calibration_OldOutWorkshopCardNo = c.String(),
                        Calibration_OldOutWorkshopCardExpiryDate = c.DateTime(precision: 7),
                        Calibration_OldOutWorkshopCardHolderNationality = c.Int(),
                        Calibration_OldOutWorkshopCardIssuingMemberState = c.Int(),
                        Calibration_OldOutWorkshopCardLanguage = c.String(),
                        Calibration_OldOutWorkshopCardSurname = c.String(),
                        Calibration_OldOutWorkshopCardFirstName = c.String(),
                        CalibrationPurpose = c.Int(nullable: false),
                        RubberTyreCircumference = c.Int(nullable: false),
                        CalibratedCoefficient = c.Int(nullable: false),
                        NewOdometerAfterCalibration = c.Int(nullable: false),
                        LastOdometerForDistance = c.Int(nullable: false),
                        Before_DriverActivity = c.Int(),
                        After_DriverActivity = c.Int(),
                    })
                .PrimaryKey(t => t.ID);
            
        }
        
        /// <summary>
        /// Down drops the table outright, so every stored event is discarded and nothing is saved
        /// elsewhere first.
        /// </summary>
        public override void Down()
        {
            DropTable("dbo.ServiceEventRecords");
        }
    }
}
