namespace ObvoRa.DataAccess.Implementation.Migrations {
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class AddTmsData : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "dbo.TmsDataEntities",
                c => new
                    {
                        TmsDataEntityId = c.Int(nullable: false, identity: true),
                        freiText = c.String(),
                        Updated = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        derivedVehiclePlateNumber = c.String(),
                        UnitNoIso = c.String(),
                        TmsCreated = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        TmsDateFrom = c.DateTime(precision: 7, storeType: "datetime2"),
                        TmsDateTo = c.DateTime(precision: 7, storeType: "datetime2"),
                        IsEuro = c.Boolean(nullable: false),
                        Distance = c.Int(nullable: false),
                        NotPaidDistance = c.Int(),
                        TollAmount = c.Int(nullable: false),
                        Created = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        Modified = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        licensePlateNumber = c.String(),
                        driverName = c.String(),
                        VehicleEntityId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.TmsDataEntityId)
                .ForeignKey("dbo.VehicleEntities", t => t.VehicleEntityId, cascadeDelete: false)
                .Index(t => t.VehicleEntityId);
            
            AddColumn("dbo.TripItemEntities", "TmsDocument", c => c.String());
            AddColumn("dbo.TripItemEntities", "TmsType", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.TmsDataEntities", "VehicleEntityId", "dbo.VehicleEntities");
            DropIndex("dbo.TmsDataEntities", new[] { "VehicleEntityId" });
            DropColumn("dbo.TripItemEntities", "TmsType");
            DropColumn("dbo.TripItemEntities", "TmsDocument");
            DropTable("dbo.TmsDataEntities");
        }
    }
}
