namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class AddEvents : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "dbo.EventEntities",
                c => new
                    {
                        EventEntityId = c.Int(nullable: false, identity: true),
                        DriverEntityId = c.Int(nullable: false),
                        Timestamp = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        RecordStartTime = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        Type = c.String(),
                        EndTime = c.DateTime(precision: 7, storeType: "datetime2"),
                        BannedSince = c.DateTime(precision: 7, storeType: "datetime2"),
                        Reserve1 = c.String(),
                        Reserve2 = c.String(),
                    })
                .PrimaryKey(t => t.EventEntityId)
                .ForeignKey("dbo.DriverEntities", t => t.DriverEntityId, cascadeDelete: false)
                .Index(t => t.DriverEntityId);
            
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.EventEntities", "DriverEntityId", "dbo.DriverEntities");
            DropIndex("dbo.EventEntities", new[] { "DriverEntityId" });
            DropTable("dbo.EventEntities");
        }
    }
}
