namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class DriverEntity_add_GpsId : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DriverEntity_add_GpsId));

        string IMigrationMetadata.Id
        {
            get { return "202109042142268_DriverEntity_add_GpsId"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        public override void Up()
        {
            AddColumn("dbo.DriverEntities", "GpsId", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverEntities", "GpsId");
        }
    }
}
