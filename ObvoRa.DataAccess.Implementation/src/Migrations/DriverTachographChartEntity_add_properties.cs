using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
 
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class DriverTachographChartEntity_add_properties : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            DropIndex("dbo.DriverTachographChartEntities", new[] { "DriverEntityId" });
            AddColumn("dbo.DriverTachographChartEntities", "ScannedImageCenterX", c => c.Int());
            AddColumn("dbo.DriverTachographChartEntities", "ScannedImageCenterY", c => c.Int());
            AlterColumn("dbo.DriverTachographChartEntities", "DriverEntityId", c => c.Int());
            CreateIndex("dbo.DriverTachographChartEntities", "DriverEntityId");
        }
        
        public override void Down()
        {
            DropIndex("dbo.DriverTachographChartEntities", new[] { "DriverEntityId" });
            AlterColumn("dbo.DriverTachographChartEntities", "DriverEntityId", c => c.Int(nullable: false));
            DropColumn("dbo.DriverTachographChartEntities", "ScannedImageCenterY");
            DropColumn("dbo.DriverTachographChartEntities", "ScannedImageCenterX");
            CreateIndex("dbo.DriverTachographChartEntities", "DriverEntityId");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201903200842459_DriverTachographChartEntity_add_properties"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return _Resources.GetString("Target"); }
        }
        
        private readonly ResourceManager _Resources = new ResourceManager(typeof(DriverTachographChartEntity_add_properties));
    }
}
