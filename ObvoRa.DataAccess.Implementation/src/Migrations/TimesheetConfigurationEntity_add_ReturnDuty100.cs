namespace ObvoRa.DataAccess.Implementation.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class TimesheetConfigurationEntity_add_ReturnDuty100 : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata {
        
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(TimesheetConfigurationEntity_add_ReturnDuty100));
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id {
            get { return "201905091134296_TimesheetConfigurationEntity_add_ReturnDuty100"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up() {
            AddColumn("dbo.TimesheetConfigurationEntities", "ReturnDuty100", c => c.Boolean(nullable: false));
        }
        
        public override void Down() {
            DropColumn("dbo.TimesheetConfigurationEntities", "ReturnDuty100");
        }
    }
}
