namespace ObvoRa.DataAccess.Implementation.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class TripEntitiy_add_IsTripSettled : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata {
        
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(TripEntitiy_add_IsTripSettled));
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id {
            get { return "201905091529056_TripEntitiy_add_IsTripSettled"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up() {
            AddColumn("dbo.TripEntities", "IsTripSettled", c => c.Boolean(nullable: false));
            Sql("Update dbo.TripEntities Set IsTripSettled = 1");
        }
        
        public override void Down() {
            DropColumn("dbo.TripEntities", "IsTripSettled");
        }
    }
}
