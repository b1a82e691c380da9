namespace ObvoRa.DataAccess.Implementation.Migrations {
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class MergeMigration_02_04_2019 : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata {
        
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(MergeMigration_02_04_2019));
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id {
            get { return "201904021124517_MergeMigration_02_04_2019"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up() {
        }
        
        public override void Down() {
        }
    }
}
