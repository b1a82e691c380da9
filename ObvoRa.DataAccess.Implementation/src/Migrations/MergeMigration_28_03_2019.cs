using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
 
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class MergeMigration_28_03_2019 : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201903281006518_MergeMigration_28_03_2019"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return _Resources.GetString("Target"); }
        }
        
        private readonly ResourceManager _Resources = new ResourceManager(typeof(MergeMigration_28_03_2019));
    }
}
