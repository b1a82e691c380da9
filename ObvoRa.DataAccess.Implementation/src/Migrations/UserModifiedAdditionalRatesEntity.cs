namespace ObvoRa.DataAccess.Implementation.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class UserModifiedAdditionalRatesEntity : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata {
        
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(UserModifiedAdditionalRatesEntity));
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id {
            get { return "201904191308207_UserModifiedAdditionalRatesEntity"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up() {
            CreateTable(
                "dbo.UserModifiedAdditionalRateEntities",
                c => new {
                    UserModifiedAdditionalRateEntityId = c.Int(nullable: false, identity: true),
                    TimestampOfRegistration = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                    DriverRateConfigurationAdditionalRatesTypeEntityId = c.Int(),
                    HoursCount = c.Decimal(precision: 18, scale: 2),
                    Amount = c.Decimal(precision: 18, scale: 2),
                    TimesheetPartEntityId = c.Int(nullable: false),
                })
                .PrimaryKey(t => t.UserModifiedAdditionalRateEntityId)
                .ForeignKey("dbo.TimesheetPartEntities", t => t.TimesheetPartEntityId)
                .Index(t => t.TimesheetPartEntityId);
            
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeBounsFromContract", c => c.Boolean(nullable: false));
        }
        
        public override void Down() {
            DropForeignKey("dbo.UserModifiedAdditionalRateEntities", "TimesheetPartEntityId", "dbo.TimesheetPartEntities");
            DropIndex("dbo.UserModifiedAdditionalRateEntities", new[] {"TimesheetPartEntityId"});
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeBounsFromContract");
            DropTable("dbo.UserModifiedAdditionalRateEntities");
        }
    }
}
