namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class AddDriver2toGpsData : DbMigration
    {
        public override void Up()
        {
            DropForeignKey("dbo.GpsDataEntities", "DriverEntityId", "dbo.DriverEntities");
            DropIndex("dbo.GpsDataEntities", new[] { "DriverEntityId" });
            AddColumn("dbo.GpsDataEntities", "Driver2EntityId", c => c.Int());
            AddColumn("dbo.GpsDataEntities", "Driver_DriverEntityId", c => c.Int());
            AddColumn("dbo.GpsDataEntities", "Driver2_DriverEntityId", c => c.Int());
            CreateIndex("dbo.GpsDataEntities", "Driver_DriverEntityId");
            CreateIndex("dbo.GpsDataEntities", "Driver2_DriverEntityId");
            AddForeignKey("dbo.GpsDataEntities", "Driver2_DriverEntityId", "dbo.DriverEntities", "DriverEntityId");
            AddForeignKey("dbo.GpsDataEntities", "Driver_DriverEntityId", "dbo.DriverEntities", "DriverEntityId");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.GpsDataEntities", "Driver_DriverEntityId", "dbo.DriverEntities");
            DropForeignKey("dbo.GpsDataEntities", "Driver2_DriverEntityId", "dbo.DriverEntities");
            DropIndex("dbo.GpsDataEntities", new[] { "Driver2_DriverEntityId" });
            DropIndex("dbo.GpsDataEntities", new[] { "Driver_DriverEntityId" });
            DropColumn("dbo.GpsDataEntities", "Driver2_DriverEntityId");
            DropColumn("dbo.GpsDataEntities", "Driver_DriverEntityId");
            DropColumn("dbo.GpsDataEntities", "Driver2EntityId");
            CreateIndex("dbo.GpsDataEntities", "DriverEntityId");
            AddForeignKey("dbo.GpsDataEntities", "DriverEntityId", "dbo.DriverEntities", "DriverEntityId");
        }
    }
}
