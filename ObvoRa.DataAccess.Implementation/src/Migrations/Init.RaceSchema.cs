namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.0-30225")]
    public sealed partial class Init : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                "dbo.Events",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        EventModificationStatusId = c.Int(nullable: false),
                        RaceDayId = c.Int(nullable: false),
                        Name = c.String(),
                        IsConfirmed = c.Boolean(nullable: false),
                        SyncDetails = c.String(),
                        SyncedAt = c.DateTime(nullable: true),
                        SyncStatusId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.EventModificationStatus", t => t.EventModificationStatusId, cascadeDelete: true)
                .ForeignKey("dbo.RaceDays", t => t.RaceDayId, cascadeDelete: true)
                .Index(t => t.EventModificationStatusId)
                .Index(t => t.RaceDayId);
            
            CreateTable(
                "dbo.EarlyWarningEvents",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Timestamp = c.DateTime(nullable: false),
                        Order = c.Int(),
                        BadgeNumber = c.Int(nullable: false),
                        NumberOfLaps = c.Int(nullable: false),
                        EventId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Events", t => t.EventId, cascadeDelete: true)
                .Index(t => t.EventId);
            
            CreateTable(
                "dbo.LapEvents",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Timestamp = c.DateTime(nullable: false),
                        Order = c.Int(),
                        BadgeNumber = c.Int(nullable: false),
                        Type = c.Int(nullable: false),
                        EventId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Events", t => t.EventId, cascadeDelete: true)
                .Index(t => t.EventId);
            
            CreateTable(
                "dbo.EquipmentLogEntries",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        UnitNumber = c.Int(nullable: false),
                        BadgeNumber = c.Int(nullable: false),
                        Timestamp = c.DateTime(nullable: false),
                        SyncDetails = c.String(),
                        SyncedAt = c.DateTime(nullable: true),
                        SyncStatusId = c.Int(nullable: false),
                        EventId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Events", t => t.EventId, cascadeDelete: true)
                .Index(t => t.EventId);
            
            CreateTable(
                "dbo.RaceDays",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        At = c.DateTimeOffset(nullable: false, precision: 7),
                        LocationName = c.String(),
                        RaceDayCategory = c.Int(nullable: false),
                        SyncDetails = c.String(),
                        SyncedAt = c.DateTime(nullable: true),
                        SyncStatusId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.RaceDayRoles", t => t.RaceDayCategory, cascadeDelete: true)
                .Index(t => t.RaceDayCategory);
            
            CreateTable(
                "dbo.RaceDayRoles",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(),
                        EnglishName = c.String(),
                        Description = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.EventModificationStatus",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(),
                        EnglishName = c.String(),
                        Description = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.ImportCallUpLogEntries",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        RaceDayId = c.Int(nullable: false),
                        BadgeNumber = c.Int(nullable: false),
                        DriverProposalId = c.Int(nullable: false),
                        IsAdded = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.RaceDays", t => t.RaceDayId, cascadeDelete: true)
                .Index(t => t.RaceDayId);
            
            CreateTable(
                "dbo.Profiles",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        WifiSsid = c.String(),
                        WifiBssid = c.String(),
                        FreeRideCountdownSeconds = c.Int(),
                        LiveScore = c.Boolean(nullable: false),
                        ZwiftMode = c.Boolean(nullable: false),
                        LapBeepCountdownSeconds = c.Int(nullable: false),
                        LoginModeRequiredAfterMaintenanceEnd = c.Int(nullable: false),
                        BadgeLapCounts = c.Boolean(nullable: false),
                        UpdateDriverCountdownSeconds = c.Int(),
                        MaxEventDurationInMinutes = c.Int(),
                        NightMode = c.Boolean(nullable: false),
                        OneStripPerRider = c.Boolean(nullable: false),
                        OvertakingCount = c.Int(nullable: false),
                        TopSpeedOrCadence = c.Int(nullable: false),
                        ElectronicEquipmentCountdownSeconds = c.Int(),
                        ElectronicEquipmentLimit = c.Int(),
                        RFIDRange = c.Int(nullable: false),
                        WifiNeedsToBeAvailableAfterMaintenanceEndInMinutes = c.Int(),
                        Info = c.String(),
                        MaintenanceInterval = c.Int(nullable: false),
                        LastSmokeTest = c.DateTimeOffset(nullable: false, precision: 7),
                        SyncDetails = c.String(),
                        SyncedAt = c.DateTime(nullable: true),
                        SyncStatusId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.Results",
                c => new
                    {
                        BadgeNumber = c.Int(nullable: false),
                        FinishPosition = c.Int(nullable: false),
                        FinishTime = c.Int(nullable: false),
                        OvertakingCount = c.Int(nullable: false),
                        BestLapTime = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.BadgeNumber)
                .ForeignKey("dbo.Riders", t => t.BadgeNumber)
                .Index(t => t.BadgeNumber);
            
            CreateTable(
                "dbo.Riders",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        BadgeNumber = c.Int(nullable: false),
                        RiderName = c.String(nullable: false),
                        RiderNickname = c.String(),
                        RiderEmail = c.String(),
                        RaceDayId = c.Int(nullable: false),
                        RaceNumber = c.String(),
                        IsConfirmed = c.Boolean(nullable: false),
                        SyncDetails = c.String(),
                        SyncedAt = c.DateTime(nullable: true),
                        SyncStatusId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.RaceDays", t => t.RaceDayId, cascadeDelete: true)
                .Index(t => t.RaceDayId);
            
            CreateTable(
                "dbo.RiderDevices",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        RiderId = c.Int(nullable: false),
                        DeviceNumber = c.Int(nullable: false),
                        IsForLogging = c.Boolean(nullable: false),
                        SyncDetails = c.String(),
                        SyncedAt = c.DateTime(nullable: true),
                        SyncStatusId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Riders", t => t.RiderId, cascadeDelete: true)
                .Index(t => t.RiderId);
            
            CreateTable(
                "dbo.RaceStarts",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Start = c.DateTime(nullable: false),
                        SyncDetails = c.String(),
                        SyncedAt = c.DateTime(nullable: true),
                        SyncStatusId = c.Int(nullable: false),
                        EventId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Events", t => t.EventId, cascadeDelete: true)
                .Index(t => t.EventId);
            
            CreateTable(
                "dbo.SupportVehicleLogEntries",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Timestamp = c.DateTime(nullable: false),
                        TransmitterNumber = c.Int(nullable: false),
                        ReceiveReasonId = c.Int(nullable: false),
                        SyncDetails = c.String(),
                        SyncedAt = c.DateTime(nullable: true),
                        SyncStatusId = c.Int(nullable: false),
                        RaceDayId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.ReceiveReasons", t => t.ReceiveReasonId, cascadeDelete: true)
                .ForeignKey("dbo.RaceDays", t => t.RaceDayId, cascadeDelete: true)
                .Index(t => t.ReceiveReasonId)
                .Index(t => t.RaceDayId);
            
            CreateTable(
                "dbo.ReceiveReasons",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(),
                        EnglishName = c.String(),
                        Description = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.TeamVehicles",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        RaceDayId = c.Int(nullable: false),
                        Number = c.Int(nullable: false),
                        Name = c.String(),
                        TacticalNumber = c.String(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.RaceDays", t => t.RaceDayId, cascadeDelete: true)
                .Index(t => t.RaceDayId);
            
            CreateTable(
                "dbo.SynchronizationStates",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        TypeName = c.String(),
                        InitialUpdateFinished = c.Boolean(nullable: false),
                        CreatedUntil = c.DateTime(nullable: false),
                        UpdatedUntil = c.DateTime(nullable: false),
                        DeletedUntil = c.DateTime(nullable: false),
                        SyncDetails = c.String(),
                        SyncedAt = c.DateTime(nullable: true),
                        SyncStatusId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.SyncStatus",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(),
                        EnglishName = c.String(),
                        Description = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.ReceiverDevices",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        DeviceNumber = c.Int(nullable: false),
                        Name = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.ReceiverUnits",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Number = c.Int(nullable: false),
                        ReceiverDeviceId = c.Int(nullable: false),
                        LinkCode = c.String(),
                        Name = c.String(),
                        Type = c.Int(nullable: false),
                        Point = c.Int(nullable: false),
                        SyncDetails = c.String(),
                        SyncedAt = c.DateTime(nullable: true),
                        SyncStatusId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.ReceiverDevices", t => t.ReceiverDeviceId, cascadeDelete: true)
                .Index(t => t.ReceiverDeviceId);
            
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.TeamVehicles", "RaceDayId", "dbo.RaceDays");
            DropForeignKey("dbo.Riders", "RaceDayId", "dbo.RaceDays");
            DropForeignKey("dbo.SupportVehicleLogEntries", "RaceDayId", "dbo.RaceDays");
            DropForeignKey("dbo.SupportVehicleLogEntries", "ReceiveReasonId", "dbo.ReceiveReasons");
            DropForeignKey("dbo.RiderDevices", "RiderId", "dbo.Riders");
            DropForeignKey("dbo.ImportCallUpLogEntries", "RaceDayId", "dbo.RaceDays");
            DropForeignKey("dbo.Events", "RaceDayId", "dbo.RaceDays");
            DropForeignKey("dbo.Results", "BadgeNumber", "dbo.Riders");
            DropForeignKey("dbo.RaceStarts", "EventId", "dbo.Events");
            DropForeignKey("dbo.LapEvents", "EventId", "dbo.Events");
            DropForeignKey("dbo.EquipmentLogEntries", "EventId", "dbo.Events");
            DropForeignKey("dbo.EarlyWarningEvents", "EventId", "dbo.Events");
            DropForeignKey("dbo.Events", "EventModificationStatusId", "dbo.EventModificationStatus");
            DropForeignKey("dbo.RaceDays", "RaceDayCategory", "dbo.RaceDayRoles");
            DropForeignKey("dbo.ReceiverUnits", "ReceiverDeviceId", "dbo.ReceiverDevices");
            DropIndex("dbo.ReceiverUnits", new[] { "ReceiverDeviceId" });
            DropIndex("dbo.TeamVehicles", new[] { "RaceDayId" });
            DropIndex("dbo.SupportVehicleLogEntries", new[] { "RaceDayId" });
            DropIndex("dbo.SupportVehicleLogEntries", new[] { "ReceiveReasonId" });
            DropIndex("dbo.RaceStarts", new[] { "EventId" });
            DropIndex("dbo.RiderDevices", new[] { "RiderId" });
            DropIndex("dbo.Riders", new[] { "RaceDayId" });
            DropIndex("dbo.Results", new[] { "BadgeNumber" });
            DropIndex("dbo.ImportCallUpLogEntries", new[] { "RaceDayId" });
            DropIndex("dbo.RaceDays", new[] { "RaceDayCategory" });
            DropIndex("dbo.EquipmentLogEntries", new[] { "EventId" });
            DropIndex("dbo.LapEvents", new[] { "EventId" });
            DropIndex("dbo.EarlyWarningEvents", new[] { "EventId" });
            DropIndex("dbo.Events", new[] { "RaceDayId" });
            DropIndex("dbo.Events", new[] { "EventModificationStatusId" });
            DropTable("dbo.ReceiverUnits");
            DropTable("dbo.ReceiverDevices");
            DropTable("dbo.SyncStatus");
            DropTable("dbo.SynchronizationStates");
            DropTable("dbo.TeamVehicles");
            DropTable("dbo.ReceiveReasons");
            DropTable("dbo.SupportVehicleLogEntries");
            DropTable("dbo.RaceStarts");
            DropTable("dbo.RiderDevices");
            DropTable("dbo.Riders");
            DropTable("dbo.Results");
            DropTable("dbo.Profiles");
            DropTable("dbo.ImportCallUpLogEntries");
            DropTable("dbo.EventModificationStatus");
            DropTable("dbo.RaceDayRoles");
            DropTable("dbo.RaceDays");
            DropTable("dbo.EquipmentLogEntries");
            DropTable("dbo.LapEvents");
            DropTable("dbo.EarlyWarningEvents");
            DropTable("dbo.Events");
        }
    }
}
