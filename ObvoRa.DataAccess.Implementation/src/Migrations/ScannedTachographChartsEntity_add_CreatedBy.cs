namespace ObvoRa.DataAccess.Implementation.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class ScannedTachographChartsEntity_add_CreatedBy : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata {
        
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(ScannedTachographChartsEntity_add_CreatedBy));
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id {
            get { return "201904250826254_ScannedTachographChartsEntity_add_CreatedBy"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up() {
            AddColumn("dbo.ScannedTachographChartsEntities", "CreatedBy", c => c.String());
        }
        
        public override void Down() {
            DropColumn("dbo.ScannedTachographChartsEntities", "CreatedBy");
        }
    }
}
