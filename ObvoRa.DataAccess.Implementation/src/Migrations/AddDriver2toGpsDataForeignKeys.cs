namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class AddDriver2toGpsDataForeignKeys : DbMigration
    {
        public override void Up()
        {
            DropColumn("dbo.GpsDataEntities", "DriverEntityId");
            DropColumn("dbo.GpsDataEntities", "Driver2EntityId");
            RenameColumn(table: "dbo.GpsDataEntities", name: "Driver_DriverEntityId", newName: "DriverEntityId");
            RenameColumn(table: "dbo.GpsDataEntities", name: "Driver2_DriverEntityId", newName: "Driver2EntityId");
            RenameIndex(table: "dbo.GpsDataEntities", name: "IX_Driver_DriverEntityId", newName: "IX_DriverEntityId");
            RenameIndex(table: "dbo.GpsDataEntities", name: "IX_Driver2_DriverEntityId", newName: "IX_Driver2EntityId");
        }
        
        public override void Down()
        {
            RenameIndex(table: "dbo.GpsDataEntities", name: "IX_Driver2EntityId", newName: "IX_Driver2_DriverEntityId");
            RenameIndex(table: "dbo.GpsDataEntities", name: "IX_DriverEntityId", newName: "IX_Driver_DriverEntityId");
            RenameColumn(table: "dbo.GpsDataEntities", name: "Driver2EntityId", newName: "Driver2_DriverEntityId");
            RenameColumn(table: "dbo.GpsDataEntities", name: "DriverEntityId", newName: "Driver_DriverEntityId");
            AddColumn("dbo.GpsDataEntities", "Driver2EntityId", c => c.Int());
            AddColumn("dbo.GpsDataEntities", "DriverEntityId", c => c.Int());
        }
    }
}
