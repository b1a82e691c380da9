namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.0-30225")]
    public sealed partial class Init : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                "dbo.Command",
                c => new
                    {
                        CommandID = c.Int(nullable: false, identity: true),
                        Name = c.String(),
                        Type = c.Int(nullable: false),
                        Status = c.Int(nullable: false),
                        VehicleId = c.Int(nullable: false),
                        AppUserId = c.Int(nullable: false),
                        SendDate = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.CommandID);
            
            CreateTable(
                "dbo.DeviceInstallation",
                c => new
                    {
                        DeviceInstallationID = c.Int(nullable: false, identity: true),
                        BeginDate = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        CarTimeStampatBeginning = c.Long(nullable: false),
                        OdometerAtBeginning = c.Int(nullable: false),
                        EndDate = c.DateTime(precision: 7, storeType: "datetime2"),
                        CarTimeStampatEnd = c.Long(nullable: false),
                        OdometerAtEnd = c.Int(nullable: false),
                        DeviceID = c.Int(nullable: false),
                        VehicleID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.DeviceInstallationID);
            
            CreateTable(
                "dbo.VehicleStatus",
                c => new
                    {
                        VehicleStatusId = c.Int(nullable: false, identity: true),
                        ReceivingTime = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        ODB = c.Int(nullable: false),
                        SpeedCurrent = c.Int(nullable: false),
                        TachoCurrent = c.Int(nullable: false),
                        CarTimeStamp = c.Long(nullable: false),
                        DeviceInstallationID = c.Int(nullable: false),
                        Odometer = c.Int(nullable: false),
                        Latitude = c.Double(nullable: false),
                        Longitude = c.Double(nullable: false),
                        Heading = c.Double(nullable: false),
                        LockStatus = c.Int(nullable: false),
                        Immob = c.Boolean(nullable: false),
                        Brake = c.Boolean(nullable: false),
                        Door = c.Boolean(nullable: false),
                        Trunk = c.Boolean(nullable: false),
                        ACC = c.Boolean(nullable: false),
                        IGN = c.Boolean(nullable: false),
                        BATT = c.Boolean(nullable: false),
                        GPSStatus = c.Int(nullable: false),
                        PowerVoltage = c.Int(nullable: false),
                        AnalighOutSts = c.Boolean(nullable: false),
                        AlarmOutSts = c.Boolean(nullable: false),
                        RelayOutSts = c.Boolean(nullable: false),
                        LockerOutSts = c.Boolean(nullable: false),
                        RunCtrlStatus = c.Boolean(nullable: false),
                        OilCtrlStatus = c.Boolean(nullable: false),
                        LoadCtrlStatus = c.Boolean(nullable: false),
                        Agriculture2W = c.Boolean(nullable: false),
                        Agriculture4W = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.VehicleStatusId);
            
            CreateTable(
                "dbo.VehicleStatusFull",
                c => new
                    {
                        VehicleStatusFullId = c.Int(nullable: false, identity: true),
                        DeviceInstallationId = c.Int(nullable: false),
                        ReceivingTime = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        LastTM = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        Longitude = c.Double(nullable: false),
                        Latitude = c.Double(nullable: false),
                        Heading = c.Double(nullable: false),
                        DevType = c.Int(nullable: false),
                        ReportPara8 = c.Int(nullable: false),
                        Para3 = c.Int(nullable: false),
                        JingDu = c.Int(nullable: false),
                        WeiDu = c.Int(nullable: false),
                        Odometer = c.Int(nullable: false),
                        ODB = c.Int(nullable: false),
                        SpeedCur = c.Int(nullable: false),
                        SpeedMax = c.Int(nullable: false),
                        PowerVlotage = c.Int(nullable: false),
                        GPSStatus = c.Int(nullable: false),
                        LockStatus = c.Int(nullable: false),
                        DateTime = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        RunStatus = c.Boolean(nullable: false),
                        BtakeStatus = c.Boolean(nullable: false),
                        Door = c.Boolean(nullable: false),
                        LiddieStatus = c.Boolean(nullable: false),
                        IGLStatus = c.Boolean(nullable: false),
                        CircleStatus = c.Boolean(nullable: false),
                        ElecLock = c.Boolean(nullable: false),
                        KeyActive = c.Boolean(nullable: false),
                        AnalighOutSts = c.Boolean(nullable: false),
                        AlarmOutSts = c.Boolean(nullable: false),
                        RelayOutSts = c.Boolean(nullable: false),
                        LockerOutSts = c.Boolean(nullable: false),
                        RunCtrlStatus = c.Boolean(nullable: false),
                        OilCtrlStatus = c.Boolean(nullable: false),
                        LoadCtrlStatus = c.Boolean(nullable: false),
                        CloseOil = c.Boolean(nullable: false),
                        F_identitycar = c.Boolean(nullable: false),
                        Agriculture2W = c.Boolean(nullable: false),
                        UploadTime = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        UploadCount = c.Int(nullable: false),
                        UploadCurTime = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.VehicleStatusFullId);
        }
        
        public override void Down()
        {
            DropTable("dbo.VehicleStatusFull");
            DropTable("dbo.VehicleStatus");
            DropTable("dbo.DeviceInstallation");
            DropTable("dbo.Command");
        }
    }
}
