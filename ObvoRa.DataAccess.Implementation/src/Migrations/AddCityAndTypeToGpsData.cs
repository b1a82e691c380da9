using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
 
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddCityAndTypeToGpsData : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dbo.GpsDataEntities", "Type", c => c.Int(nullable: false));
            AddColumn("dbo.GpsDataEntities", "City", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.GpsDataEntities", "City");
            DropColumn("dbo.GpsDataEntities", "Type");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201903121039299_AddCityAndTypeToGpsData"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return _Resources.GetString("Target"); }
        }
        
        private readonly ResourceManager _Resources = new ResourceManager(typeof(AddCityAndTypeToGpsData));
    }
}
