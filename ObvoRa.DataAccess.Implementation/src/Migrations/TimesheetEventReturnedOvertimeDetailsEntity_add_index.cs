namespace ObvoRa.DataAccess.Implementation.Migrations {
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class TimesheetEventReturnedOvertimeDetailsEntity_add_index : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata {
        
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(TimesheetEventReturnedOvertimeDetailsEntity_add_index));
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id {
            get { return "201904041111290_TimesheetEventReturnedOvertimeDetailsEntity_add_index"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up() {
            CreateIndex("dbo.TimesheetEventReturnedOvertimeDetailsEntities", "ReturnedDate");
        }
        
        public override void Down() {
            DropIndex("dbo.TimesheetEventReturnedOvertimeDetailsEntities", new[] {"ReturnedDate"});
        }
    }
}
