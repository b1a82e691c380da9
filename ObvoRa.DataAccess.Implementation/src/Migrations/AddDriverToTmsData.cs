namespace ObvoRa.DataAccess.Implementation.Migrations {
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class AddDriverToTmsData : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TmsDataEntities", "DriverEntityId", c => c.Int());
            AddColumn("dbo.TmsDataEntities", "Driver2EntityId", c => c.Int());
            CreateIndex("dbo.TmsDataEntities", "DriverEntityId");
            CreateIndex("dbo.TmsDataEntities", "Driver2EntityId");
            AddForeignKey("dbo.TmsDataEntities", "DriverEntityId", "dbo.DriverEntities", "DriverEntityId");
            AddForeignKey("dbo.TmsDataEntities", "Driver2EntityId", "dbo.DriverEntities", "DriverEntityId");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.TmsDataEntities", "Driver2EntityId", "dbo.DriverEntities");
            DropForeignKey("dbo.TmsDataEntities", "DriverEntityId", "dbo.DriverEntities");
            DropIndex("dbo.TmsDataEntities", new[] { "Driver2EntityId" });
            DropIndex("dbo.TmsDataEntities", new[] { "DriverEntityId" });
            DropColumn("dbo.TmsDataEntities", "Driver2EntityId");
            DropColumn("dbo.TmsDataEntities", "DriverEntityId");
        }
    }
}
