namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class add_DutyPeriodEntity : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                "dbo.DutyPeriodEntities",
                c => new
                    {
                        DutyPeriodEntityId = c.Int(nullable: false, identity: true),
                        TimesheetPartEntityId = c.Int(nullable: false),
                        Start = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        End = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        UseOwnResidence = c.Boolean(nullable: false),
                        HomeCountryId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.DutyPeriodEntityId)
                .ForeignKey("dbo.TimesheetPartEntities", t => t.TimesheetPartEntityId)
                .Index(t => t.TimesheetPartEntityId);
            
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.DutyPeriodEntities", "TimesheetPartEntityId", "dbo.TimesheetPartEntities");
            DropIndex("dbo.DutyPeriodEntities", new[] { "TimesheetPartEntityId" });
            DropTable("dbo.DutyPeriodEntities");
        }
        
        System.String System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "202205271432579_add_DutyPeriodEntity"; }
        }
        
        System.String System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        System.String System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(add_DutyPeriodEntity));
    }
}
