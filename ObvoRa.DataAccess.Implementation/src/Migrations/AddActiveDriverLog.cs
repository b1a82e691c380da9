using System;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddActiveDriverLog : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            this.CreateTable(
                "dbo.ActiveDriverLogEntities",
                c => new
                    {
                        ActiveDriverLogEntityId = c.Int(nullable: false, identity: true),
                        CreatedAt = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        IsValidCard = c.Boolean(nullable: false),
                        CardId = c.Int(nullable: false),
                        DriverEntityId = c.Int(nullable: false),
                        UtcStartingAt = c.DateTime(precision: 7, storeType: "datetime2"),
                        UtcEndingAt = c.DateTime(precision: 7, storeType: "datetime2"),
                        CommonProperties_OriginalInputRow = c.String(),
                        CommonProperties_ErrorMessage = c.String(),
                    })
                .PrimaryKey(t => t.ActiveDriverLogEntityId)
                .ForeignKey("dbo.DriverEntities", t => t.DriverEntityId)
                .Index(t => t.DriverEntityId);
            
        }
        
        public override void Down()
        {
            this.DropForeignKey("dbo.ActiveDriverLogEntities", "DriverEntityId", "dbo.DriverEntities");
            this.DropIndex("dbo.ActiveDriverLogEntities", new[] { "DriverEntityId" });
            this.DropTable("dbo.ActiveDriverLogEntities");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202211050821172_AddActiveDriverLog"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(AddActiveDriverLog));
    }
}
