using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
 
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class ScannedChart_add_new_properties : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dbo.ScannedTachographChartsEntities", "ChartDate", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.ScannedTachographChartsEntities", "DriverEntityId", c => c.Int());
            AddColumn("dbo.ScannedTachographChartsEntities", "VehicleEntityId", c => c.Int());
            AddColumn("dbo.ScannedTachographChartsEntities", "DontReadActivities", c => c.Boolean(nullable: false, defaultValue: false));
            AlterColumn("dbo.ScannedTachographChartsEntities", "FileName", c => c.String(maxLength: 255));
            CreateIndex("dbo.ScannedTachographChartsEntities", "FileName");
            CreateIndex("dbo.ScannedTachographChartsEntities", "DriverEntityId");
            CreateIndex("dbo.ScannedTachographChartsEntities", "VehicleEntityId");
            AddForeignKey("dbo.ScannedTachographChartsEntities", "DriverEntityId", "dbo.DriverEntities", "DriverEntityId");
            AddForeignKey("dbo.ScannedTachographChartsEntities", "VehicleEntityId", "dbo.VehicleEntities", "VehicleEntityId");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.ScannedTachographChartsEntities", "VehicleEntityId", "dbo.VehicleEntities");
            DropForeignKey("dbo.ScannedTachographChartsEntities", "DriverEntityId", "dbo.DriverEntities");
            DropIndex("dbo.ScannedTachographChartsEntities", new[] { "VehicleEntityId" });
            DropIndex("dbo.ScannedTachographChartsEntities", new[] { "DriverEntityId" });
            DropIndex("dbo.ScannedTachographChartsEntities", new[] { "FileName" });
            AlterColumn("dbo.ScannedTachographChartsEntities", "FileName", c => c.String());
            DropColumn("dbo.ScannedTachographChartsEntities", "DontReadActivities");
            DropColumn("dbo.ScannedTachographChartsEntities", "VehicleEntityId");
            DropColumn("dbo.ScannedTachographChartsEntities", "DriverEntityId");
            DropColumn("dbo.ScannedTachographChartsEntities", "ChartDate");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201903191524330_ScannedChart_add_new_properties"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return _Resources.GetString("Target"); }
        }
        
        private readonly ResourceManager _Resources = new ResourceManager(typeof(ScannedChart_add_new_properties));
    }
}
