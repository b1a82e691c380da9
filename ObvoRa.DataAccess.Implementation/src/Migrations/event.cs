/*
 * Adds a second, wider event table beside dbo.ServiceEventRecords. Up renames that table's
 * EventType column to Before_EventType. It then creates dbo.Event with every column that
 * tachograph_event gave ServiceEventRecords, plus four more: Before_AuthorisedStatus,
 * Before_CalibrationStatus, After_AuthorisedStatus and After_CalibrationStatus. No data is copied
 * between the two tables. Down renames the column back and drops dbo.Event, so rows written to it
 * are lost on rollback, while ServiceEventRecords keeps its rows in both directions.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class @event : DbMigration
    {
        /// <summary>
        /// Up must run after tachograph_event, because RenameColumn needs dbo.ServiceEventRecords
        /// and its EventType column to exist. If either is missing, the rename fails and the
        /// migration stops before dbo.Event is created.
        /// </summary>
        public override void Up()
        {
            // The rename keeps every stored value and changes only the column name, so any code
            // that reads ServiceEventRecords must use Before_EventType once this migration is
            // applied.
            RenameColumn(table: "dbo.ServiceEventRecords", name: "EventType", newName: "Before_EventType");
            // Columns are grouped in blocks by the prefixes Before_, After_, Extra_ and
            // Calibration_. Fields without nullable: false are nullable, including PurgeDate, the
            // card and name strings, the nationality and member-state ints, the expiry dates, the
            // clock adjustments and the DriverActivity pair. Every other int is required, for
            // example the odometer values, RubberTyreCircumference and the four added status
            // columns, so each insert must supply a number for them. Latitude and Longitude are
            // ints, not decimals.
            CreateTable(
                "dbo.Event",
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
                        Before_SpeedAuthorisedStatus = c.Int(nullable: false),
                        Before_SpeedCalibrationStatus = c.Int(nullable: false),
                        Before_DriverActivity = c.Int(),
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
                        After_SpeedAuthorisedStatus = c.Int(nullable: false),
                        After_SpeedCalibrationStatus = c.Int(nullable: false),
                        After_DriverActivity = c.Int(),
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
                        Before_AuthorisedStatus = c.Int(nullable: false),
                        Before_CalibrationStatus = c.Int(nullable: false),
                        After_AuthorisedStatus = c.Int(nullable: false),
                        After_CalibrationStatus = c.Int(nullable: false),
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
                    })
                .PrimaryKey(t => t.ID);
            
        }
        
        /// <summary>
        /// Down reverses both steps of Up; they touch different tables, so neither step depends on
        /// the other.
        /// </summary>
        public override void Down()
        {
            // Restores the EventType name, so ServiceEventRecords again has the column layout that
            // tachograph_event created.
            RenameColumn(table: "dbo.ServiceEventRecords", name: "Before_EventType", newName: "EventType");
            // Drops dbo.Event along with every row it holds; nothing is moved back into
            // ServiceEventRecords.
            DropTable("dbo.Event");
        }
    }
}
