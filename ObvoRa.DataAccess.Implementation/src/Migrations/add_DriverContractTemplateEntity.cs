namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class add_DriverContractTemplateEntity : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(add_DriverContractTemplateEntity));
        
        string IMigrationMetadata.Id
        {
            get { return "201907311400283_add_DriverContractTemplateEntity"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            DropIndex("dbo.DriverContractEntities", new[] { "DriverEntityId" });
            CreateTable(
                "dbo.DriverContractTemplateEntities",
                c => new
                    {
                        DriverContractTemplateEntityId = c.Int(nullable: false, identity: true),
                        Person = c.String(),
                        Version = c.Long(nullable: false),
                        CreateDate = c.DateTime(precision: 7, storeType: "datetime2"),
                        UpdateDate = c.DateTime(precision: 7, storeType: "datetime2"),
                        CreateUser = c.String(),
                        UpdateUser = c.String(),
                        DriverContractEntity_DriverContractEntityId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.DriverContractTemplateEntityId)
                .ForeignKey("dbo.DriverContractEntities", t => t.DriverContractEntity_DriverContractEntityId, cascadeDelete: true)
                .Index(t => t.DriverContractEntity_DriverContractEntityId);
            
            AddColumn("dbo.DriverContractEntities", "IsTemplate", c => c.Boolean(nullable: false));
            AlterColumn("dbo.DriverContractEntities", "DriverEntityId", c => c.Int());
            CreateIndex("dbo.DriverContractEntities", "DriverEntityId");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.DriverContractTemplateEntities", "DriverContractEntity_DriverContractEntityId", "dbo.DriverContractEntities");
            DropIndex("dbo.DriverContractTemplateEntities", new[] { "DriverContractEntity_DriverContractEntityId" });
            DropIndex("dbo.DriverContractEntities", new[] { "DriverEntityId" });
            AlterColumn("dbo.DriverContractEntities", "DriverEntityId", c => c.Int(nullable: false));
            DropColumn("dbo.DriverContractEntities", "IsTemplate");
            DropTable("dbo.DriverContractTemplateEntities");
            CreateIndex("dbo.DriverContractEntities", "DriverEntityId");
        }
    }
}
