namespace ObvoRa.DataAccess.Implementation.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AdditionalRatesOptions : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata {
        
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(AdditionalRatesOptions));
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id {
            get { return "201904161247379_AdditionalRatesOptions"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up() {
            CreateTable(
                "dbo.DriverAdditionalRatesOptionEntities",
                c => new {
                    DriverAdditionalRatesOptionEntityId = c.Int(nullable: false, identity: true),
                    DriverContractEntityId = c.Int(nullable: false),
                    RecordVersion = c.Long(nullable: false),
                })
                .PrimaryKey(t => t.DriverAdditionalRatesOptionEntityId)
                .ForeignKey("dbo.DriverContractEntities", t => t.DriverContractEntityId)
                .Index(t => t.DriverContractEntityId);
            
        }
        
        public override void Down() {
            DropForeignKey("dbo.DriverAdditionalRatesOptionEntities", "DriverContractEntityId", "dbo.DriverContractEntities");
            DropIndex("dbo.DriverAdditionalRatesOptionEntities", new[] {"DriverContractEntityId"});
            DropTable("dbo.DriverAdditionalRatesOptionEntities");
        }
    }
}
