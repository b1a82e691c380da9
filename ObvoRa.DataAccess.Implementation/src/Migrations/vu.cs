/*
 * Creates the Vu schema, with the main table VuEntry and child tables for monitoring ranges, card
 * records, data points, daily activity, activity changes, accumulated GNSS distance and specific
 * conditions. Links run from child to parent: VuMonitoring and VuDataPoints point at VuEntry,
 * VuActivityDailyRecords at VuCardIWRecords, VuActivityChangeRecord at VuActivityDailyRecords, and
 * VuSpecificConditionRecord at VuDataPoints. Two join tables tie VuGnssAccumulatedDistanceRecord
 * to VuGnssAdRecord many-to-many. Down drops every foreign key, then every index, then every
 * table, so no drop is blocked by a reference.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class vu : DbMigration
    {
        /// <summary>
        /// Up creates eleven tables; nine foreign keys, each with an index, connect them. None of
        /// the non-join foreign keys cascades, so a parent row that still has children cannot be
        /// deleted.
        /// </summary>
        public override void Up()
        {
            // VuEntry has no foreign keys of its own. Its nested values are spread over columns
            // grouped by prefix, such as VuSoftwareIdentification_, VuIdentification_,
            // BorderGnssPlaceRecord_, LoadUnloadContext_, RamCarrier_, CardCarrierSlot0_ and
            // CardCarrierSlot1_. Kfactor is the only decimal, a nullable decimal(18,2). The
            // carrier length, position and interface-version fields are required bigint values.
            // Ints written without nullable: false, such as VuGeneratedVersionNumber,
            // VuIdentification_VuSerialNumberType and LoadUnloadContext_ManualEntryFlag, may be
            // null, while every DateTime is required.
            CreateTable(
                "dbo.VuEntry",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        CalibrationPurpose = c.Int(nullable: false),
                        VehicleIdentificationNumber = c.String(),
                        VehicleRegistrationNumber_CodePage = c.Int(),
                        VehicleRegistrationNumber = c.String(),
                        NewOdometerAfterCalibration = c.Int(nullable: false),
                        LastOdometerForDistance = c.Int(nullable: false),
                        Kfactor = c.Decimal(precision: 18, scale: 2),
                        Kvalue = c.Int(nullable: false),
                        TyreCircumference = c.Int(nullable: false),
                        DriverSlotCardIssuingMemberState = c.Int(nullable: false),
                        DriverSlotCardNumber = c.String(),
                        VuServiceKeyIssuingMemberState = c.Int(nullable: false),
                        Timestamp = c.DateTime(nullable: false, precision: 7),
                        VuPartNumber = c.String(),
                        VuSerialNumber = c.String(),
                        VuSoftwareIdentification_InstallationDate = c.DateTime(nullable: false, precision: 7),
                        VuSoftwareIdentification_VersionNumber = c.String(),
                        VuManufacturerName = c.String(),
                        VuScannerSerialNumber = c.String(),
                        VuScannerApprovalNumber = c.String(),
                        DownloadTime = c.DateTime(nullable: false, precision: 7),
                        VuManufacturerId = c.Int(nullable: false),
                        VuGeneratedVersionNumber = c.Int(),
                        VuIdentification_VuManufacturerName = c.String(),
                        VuIdentification_VuManufacturerAddress = c.String(),
                        VuIdentification_VuPartNumber = c.String(),
                        VuIdentification_VuSerialNumberType = c.Int(),
                        VuIdentification_VuSerialNumber = c.String(),
                        VuIdentification_VuSoftwareIdentification_InstallationDate = c.DateTime(nullable: false, precision: 7),
                        VuIdentification_VuSoftwareIdentification_VersionNumber = c.String(),
                        SensorInstallationDataFirstVin = c.String(),
                        SensorInstallationDataFirstRegNo = c.String(),
                        SensorInstallationDataLastVin = c.String(),
                        SensorInstallationDataLastRegNo = c.String(),
                        BorderGnssPlaceRecord_TimeStamp = c.DateTime(nullable: false, precision: 7),
                        BorderGnssPlaceRecord_DailyWorkPeriodCountry = c.Int(nullable: false),
                        BorderGnssPlaceRecord_DailyWorkPeriodRegion = c.Int(nullable: false),
                        BorderGnssPlaceRecord_Longitude = c.Int(nullable: false),
                        BorderGnssPlaceRecord_Latitude = c.Int(nullable: false),
                        LoadUnloadContext_EntryTime = c.DateTime(nullable: false, precision: 7),
                        LoadUnloadContext_EntryType = c.Int(nullable: false),
                        LoadUnloadContext_ManualEntryFlag = c.Int(),
                        ArchiveTime = c.DateTime(nullable: false, precision: 7),
                        RamCarrier_MaximumLength = c.Long(nullable: false),
                        RamCarrier_CurrentLength = c.Long(nullable: false),
                        RamCarrier_Position = c.Long(nullable: false),
                        CardCarrierSlot0_MaximumLength = c.Long(nullable: false),
                        CardCarrierSlot0_CurrentLength = c.Long(nullable: false),
                        CardCarrierSlot0_Position = c.Long(nullable: false),
                        CardCarrierSlot1_MaximumLength = c.Long(nullable: false),
                        CardCarrierSlot1_CurrentLength = c.Long(nullable: false),
                        CardCarrierSlot1_Position = c.Long(nullable: false),
                        RamCarrier_InterfaceVersion = c.Long(nullable: false),
                        CardCarrierSlot0_InterfaceVersion = c.Long(nullable: false),
                        CardCarrierSlot1_InterfaceVersion = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
            // Each monitoring row records an ArchiveType together with a bigint Offset and Length.
            // VuEntry_ID is nullable, so a row may exist without a parent entry. Because the
            // foreign key has no cascade, deleting a VuEntry that still has monitoring rows is
            // refused.
            CreateTable(
                "dbo.VuMonitoring",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        ArchiveType = c.Int(nullable: false),
                        Offset = c.Long(nullable: false),
                        Length = c.Long(nullable: false),
                        VuEntry_ID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.VuEntry", t => t.VuEntry_ID)
                .Index(t => t.VuEntry_ID);
            
            // VuCardIWRecords has no foreign keys. It holds card-number parts, holder names,
            // language fields, the vehicle data and a PreviousVehicleInfo_ block. The four dates
            // CardExpiryDate, CardInsertionTime, WithdrawalTime and
            // PreviousVehicleInfo_WithdrawalTime are required, as are ManualInputFlag and Kvalue.
            // The card-number index and member-state ints are nullable.
            CreateTable(
                "dbo.VuCardIWRecords",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        CardHolderName_HolderSurname = c.String(),
                        CardPersonalIdentificationNumber = c.String(),
                        CardNumber_DriverIdentification = c.String(),
                        CardNumber_CardIssuingMemberState = c.Int(),
                        CardNumber_CardIdentification = c.String(),
                        CardNumber_ReplacementIndex = c.Int(),
                        CardNumber_RenewalIndex = c.Int(),
                        CardHolderName_HolderFirstNames = c.String(),
                        CardExpiryDate = c.DateTime(nullable: false, precision: 7),
                        CardInsertionTime = c.DateTime(nullable: false, precision: 7),
                        VehicleIdentificationNumber = c.String(),
                        VehicleRegistrationNumber_CodePage = c.Int(),
                        VehicleRegistrationNumber = c.String(),
                        WithdrawalTime = c.DateTime(nullable: false, precision: 7),
                        PreviousVehicleInfo_VehicleIdentificationNumber = c.String(),
                        PreviousVehicleInfo_VehicleRegistrationNumber_CodePage = c.Int(),
                        PreviousVehicleInfo_VehicleRegistrationNumber = c.String(),
                        PreviousVehicleInfo_WithdrawalTime = c.DateTime(nullable: false, precision: 7),
                        ManualInputFlag = c.Int(nullable: false),
                        Kvalue = c.Int(nullable: false),
                        CardLanguage_LanguageCode = c.String(),
                        CardLanguage_LanguageNameMember = c.String(),
                    })
                .PrimaryKey(t => t.ID);
            
            // Holds two parallel blocks, VuActivityDailyRecord_ and PuActivityDailyRecord_, with
            // the same fields apart from the block counter, which is required in the first and
            // nullable in the second. The last four fields, Timestamp, ArchiveType, Length and
            // Offset, are required. VuEntry_ID links optionally to VuEntry and is indexed.
            CreateTable(
                "dbo.VuDataPoints",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        VuActivityDailyRecord_ActivityRecordDate = c.DateTime(nullable: false, precision: 7),
                        VuActivityDailyRecord_DailyPresenceCounter = c.Int(nullable: false),
                        VuActivityDailyRecord_DayDistance = c.Int(nullable: false),
                        VuActivityDailyRecord_CardIdentification = c.String(),
                        VuActivityDailyRecord_CardIssuingMemberState = c.Int(),
                        VuActivityDailyRecord_CardNumberDriverIdentification = c.String(),
                        VuActivityDailyRecord_CardNumberCardReplacementIndex = c.Int(),
                        VuActivityDailyRecord_CardNumberCardRenewalIndex = c.Int(),
                        VuActivityDailyRecord_VehicleRegistrationIdentification_VehicleRegistrationNation = c.Int(),
                        VuActivityDailyRecord_VehicleRegistrationIdentification_VehicleRegistrationNumber = c.String(),
                        VuActivityDailyRecord_VuDataBlockCounter = c.Int(nullable: false),
                        PuActivityDailyRecord_ActivityRecordDate = c.DateTime(nullable: false, precision: 7),
                        PuActivityDailyRecord_DailyPresenceCounter = c.Int(nullable: false),
                        PuActivityDailyRecord_DayDistance = c.Int(nullable: false),
                        PuActivityDailyRecord_CardIdentification = c.String(),
                        PuActivityDailyRecord_CardIssuingMemberState = c.Int(),
                        PuActivityDailyRecord_CardNumberDriverIdentification = c.String(),
                        PuActivityDailyRecord_CardNumberCardReplacementIndex = c.Int(),
                        PuActivityDailyRecord_CardNumberCardRenewalIndex = c.Int(),
                        PuActivityDailyRecord_VehicleRegistrationIdentification_VehicleRegistrationNation = c.Int(),
                        PuActivityDailyRecord_VehicleRegistrationIdentification_VehicleRegistrationNumber = c.String(),
                        PuActivityDailyRecord_PuDataBlockCounter = c.Int(),
                        Timestamp = c.DateTime(nullable: false, precision: 7),
                        ArchiveType = c.Int(nullable: false),
                        Length = c.Long(nullable: false),
                        Offset = c.Long(nullable: false),
                        VuEntry_ID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.VuEntry", t => t.VuEntry_ID)
                .Index(t => t.VuEntry_ID);
            
            // The three CardIWData_ columns are declared nullable: true, so a daily record can
            // exist without them. The foreign key runs from CardIWData_ArchiveType to
            // VuCardIWRecords, so a non-null ArchiveType value must equal the ID of an existing
            // VuCardIWRecords row; an ArchiveType of 3, for example, requires a card record with
            // ID 3.
            CreateTable(
                "dbo.VuActivityDailyRecords",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        ActivityRecordDate = c.DateTime(nullable: false, precision: 7),
                        ActivityDailyPresenceCounter = c.Int(nullable: false),
                        ActivityDayDistance = c.Int(nullable: false),
                        CardNumber_DriverIdentification = c.String(),
                        CardNumber_CardIssuingMemberState = c.Int(),
                        CardNumber_CardIdentification = c.String(),
                        CardNumber_CardReplacementIndex = c.Int(),
                        CardNumber_CardRenewalIndex = c.Int(),
                        VehicleRegistrationIdentification_VehicleRegistrationNation = c.Int(),
                        VehicleRegistrationIdentification_VehicleRegistrationNumber = c.String(),
                        VuDataBlockCounter = c.Int(nullable: false),
                        CardIWData_ArchiveType = c.Int(nullable: true),
                        CardIWData_Length = c.Long(nullable: true),
                        CardIWData_Offset = c.Long(nullable: true),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.VuCardIWRecords", t => t.CardIWData_ArchiveType)
                .Index(t => t.CardIWData_ArchiveType);

            // ActivityRecord_ID links each change row to its VuActivityDailyRecords parent and is
            // indexed for lookups by parent. Because the link is nullable, a change row may be
            // stored without a parent. The five ActivityChangeInfo_ fields are required ints.
            CreateTable(
                "dbo.VuActivityChangeRecord",
                c => new
                {
                    ID = c.Int(nullable: false, identity: true),
                    ActivityChangeInfo_Slot = c.Int(nullable: false),
                    ActivityChangeInfo_DrivingStatus = c.Int(nullable: false),
                    ActivityChangeInfo_CardPresenceStatus = c.Int(nullable: false),
                    ActivityChangeInfo_ActivityType = c.Int(nullable: false),
                    ActivityChangeInfo_TimeOfDayInMinutes = c.Int(nullable: false),
                    ActivityRecord_ID = c.Int()
                })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.VuActivityDailyRecords", t => t.ActivityRecord_ID)
                .Index(t => t.ActivityRecord_ID);

            // This table has no foreign keys; its header block and its GnssAd_ block are spread
            // into prefixed columns. Daily distances are decimal(18,2), so only two digits after
            // the point are kept. Links to VuGnssAdRecord rows are held in the two join tables
            // that follow, not in this table.
            CreateTable(
                "dbo.VuGnssAccumulatedDistanceRecord",
                c => new
                {
                    ID = c.Int(nullable: false, identity: true),
                    GnssAccumulatedDistanceRecordHeader_TimeStamp = c.DateTime(nullable: false, precision: 7),
                    GnssAccumulatedDistanceRecordHeader_LandMotorVehicleDailyDistanceAhead = c.Decimal(nullable: false, precision: 18, scale: 2),
                    GnssAccumulatedDistanceRecordHeader_LandMotorVehiclePositionValid = c.Int(nullable: false),
                    GnssAccumulatedDistanceRecordHeader_VesselDailyDistanceAhead = c.Decimal(nullable: false, precision: 18, scale: 2),
                    GnssAccumulatedDistanceRecordHeader_VesselPositionValid = c.Int(nullable: false),
                    GnssAd_TimeStamp = c.DateTime(nullable: false, precision: 7),
                    GnssAd_DailyWorkPeriodCountry = c.Int(nullable: false),
                    GnssAd_DailyWorkPeriodRegion = c.Int(nullable: false),
                    GnssAd_Longitude = c.Int(nullable: false),
                    GnssAd_Latitude = c.Int(nullable: false),
                })
                .PrimaryKey(t => t.ID);

            // The composite primary key of both IDs lets each pair appear only once in this table.
            // With cascadeDelete, deleting a record on either side also deletes its join rows
            // here. Each ID column is also indexed on its own for lookups from either side.
            CreateTable(
                "dbo.VuGnssAccumulatedDistanceRecord_GnssAdRecords",
                c => new
                {
                    VuGnssAccumulatedDistanceRecord_ID = c.Int(nullable: false),
                    VuGnssAdRecord_ID = c.Int(nullable: false),
                })
                .PrimaryKey(t => new { t.VuGnssAccumulatedDistanceRecord_ID, t.VuGnssAdRecord_ID })
                .ForeignKey("dbo.VuGnssAccumulatedDistanceRecord", t => t.VuGnssAccumulatedDistanceRecord_ID, cascadeDelete: true)
                .ForeignKey("dbo.VuGnssAdRecord", t => t.VuGnssAdRecord_ID, cascadeDelete: true)
                .Index(t => t.VuGnssAccumulatedDistanceRecord_ID)
                .Index(t => t.VuGnssAdRecord_ID);

            // Has the same five fields as the GnssAccumulatedDistanceRecordHeader_ block of
            // VuGnssAccumulatedDistanceRecord, with no foreign keys; it is reached only through
            // the join tables.
            CreateTable(
                "dbo.VuGnssAdRecord",
                c => new
                {
                    ID = c.Int(nullable: false, identity: true),
                    TimeStamp = c.DateTime(nullable: false, precision: 7),
                    LandMotorVehicleDailyDistanceAhead = c.Decimal(nullable: false, precision: 18, scale: 2),
                    LandMotorVehiclePositionValid = c.Int(nullable: false),
                    VesselDailyDistanceAhead = c.Decimal(nullable: false, precision: 18, scale: 2),
                    VesselPositionValid = c.Int(nullable: false),
                })
                .PrimaryKey(t => t.ID);

            // Has the same shape as VuGnssAccumulatedDistanceRecord_GnssAdRecords, with a
            // composite key, two cascading foreign keys and an index per column. The two join
            // tables hold separate sets of pairs, so one record pair may appear in both.
            CreateTable(
                "dbo.VuGnssAccumulatedDistanceRecord_AdRecords",
                c => new
                {
                    VuGnssAccumulatedDistanceRecord_ID = c.Int(nullable: false),
                    VuGnssAdRecord_ID = c.Int(nullable: false),
                })
                .PrimaryKey(t => new { t.VuGnssAccumulatedDistanceRecord_ID, t.VuGnssAdRecord_ID })
                .ForeignKey("dbo.VuGnssAccumulatedDistanceRecord", t => t.VuGnssAccumulatedDistanceRecord_ID, cascadeDelete: true)
                .ForeignKey("dbo.VuGnssAdRecord", t => t.VuGnssAdRecord_ID, cascadeDelete: true)
                .Index(t => t.VuGnssAccumulatedDistanceRecord_ID)
                .Index(t => t.VuGnssAdRecord_ID);

            // Each condition row has a required timestamp and integer code, plus an optional,
            // indexed link to a VuDataPoints row; that link does not cascade.
            CreateTable(
                "dbo.VuSpecificConditionRecord",
                c => new
                {
                    ID = c.Int(nullable: false, identity: true),
                    TimeStamp = c.DateTime(nullable: false, precision: 7),
                    SpecificConditionInformation = c.Int(nullable: false),
                     
                    VuDataPoint_ID = c.Int()
                })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.VuDataPoints", t => t.VuDataPoint_ID)
                .Index(t => t.VuDataPoint_ID);
        }
        
        /// <summary>
        /// Down undoes Up in three passes: all nine foreign keys, then all nine indexes, then all
        /// eleven tables. Once the keys are gone, the table order below is no longer bound by
        /// references.
        /// </summary>
        public override void Down()
        {
            // Removes the link from activity changes to daily records, so VuActivityDailyRecords
            // can be dropped later.
            DropForeignKey("dbo.VuActivityChangeRecord", "ActivityRecord_ID", "dbo.VuActivityDailyRecords");
            // Removes the CardIWData_ArchiveType link, which frees VuCardIWRecords to be dropped.
            DropForeignKey("dbo.VuActivityDailyRecords", "CardIWData_ArchiveType", "dbo.VuCardIWRecords");
            // Removes the data point link to VuEntry; the monitoring link to VuEntry is removed
            // further down.
            DropForeignKey("dbo.VuDataPoints", "VuEntry_ID", "dbo.VuEntry");
            // Removes the condition link, which frees VuDataPoints to be dropped.
            DropForeignKey("dbo.VuSpecificConditionRecord", "VuDataPoint_ID", "dbo.VuDataPoints");
            // The next four calls remove both cascading links of each join table, freeing
            // VuGnssAdRecord and VuGnssAccumulatedDistanceRecord.
            DropForeignKey("dbo.VuGnssAccumulatedDistanceRecord_AdRecords", "VuGnssAdRecord_ID", "dbo.VuGnssAdRecord");
            DropForeignKey("dbo.VuGnssAccumulatedDistanceRecord_AdRecords", "VuGnssAccumulatedDistanceRecord_ID", "dbo.VuGnssAccumulatedDistanceRecord");
            DropForeignKey("dbo.VuGnssAccumulatedDistanceRecord_GnssAdRecords", "VuGnssAdRecord_ID", "dbo.VuGnssAdRecord");
            DropForeignKey("dbo.VuGnssAccumulatedDistanceRecord_GnssAdRecords", "VuGnssAccumulatedDistanceRecord_ID", "dbo.VuGnssAccumulatedDistanceRecord");
            // After this call no foreign key references VuEntry, so it can be dropped at the end.
            DropForeignKey("dbo.VuMonitoring", "VuEntry_ID", "dbo.VuEntry");
            // Indexes are removed after their foreign keys and before their tables, one per index
            // created in Up.
            DropIndex("dbo.VuSpecificConditionRecord", new[] { "VuDataPoint_ID" });
            DropIndex("dbo.VuGnssAccumulatedDistanceRecord_AdRecords", new[] { "VuGnssAdRecord_ID" });
            DropIndex("dbo.VuGnssAccumulatedDistanceRecord_AdRecords", new[] { "VuGnssAccumulatedDistanceRecord_ID" });
            DropIndex("dbo.VuGnssAccumulatedDistanceRecord_GnssAdRecords", new[] { "VuGnssAdRecord_ID" });
            DropIndex("dbo.VuGnssAccumulatedDistanceRecord_GnssAdRecords", new[] { "VuGnssAccumulatedDistanceRecord_ID" });
            DropIndex("dbo.VuActivityChangeRecord", new[] { "ActivityRecord_ID" });
            DropIndex("dbo.VuActivityDailyRecords", new[] { "CardIWData_ArchiveType" });
            DropIndex("dbo.VuDataPoints", new[] { "VuEntry_ID" });
            DropIndex("dbo.VuMonitoring", new[] { "VuEntry_ID" });
            // Drops the condition table first; all of its references were removed above.
            DropTable("dbo.VuSpecificConditionRecord");
            DropTable("dbo.VuGnssAccumulatedDistanceRecord_AdRecords");
            // VuGnssAdRecord can go before the GnssAdRecords join table that referenced it,
            // because that foreign key was already dropped.
            DropTable("dbo.VuGnssAdRecord");
            DropTable("dbo.VuGnssAccumulatedDistanceRecord_GnssAdRecords");
            DropTable("dbo.VuGnssAccumulatedDistanceRecord");
            DropTable("dbo.VuActivityChangeRecord");
            DropTable("dbo.VuActivityDailyRecords");
            DropTable("dbo.VuDataPoints");
            // Drops VuCardIWRecords only after the CardIWData_ArchiveType link from
            // VuActivityDailyRecords was removed.
            DropTable("dbo.VuCardIWRecords");
            DropTable("dbo.VuMonitoring");
            // VuEntry goes last, after VuMonitoring and VuDataPoints, the two tables whose rows
            // pointed at it.
            DropTable("dbo.VuEntry");
        }
    }
}
