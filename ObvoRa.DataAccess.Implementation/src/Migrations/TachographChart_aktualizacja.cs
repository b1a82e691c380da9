namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class TachographChart_aktualizacja : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TachographChart_aktualizacja));

        public override void Up()
        {
            DropForeignKey("dbo.DriverTachographChartEntities", "VehicleEntityId", "dbo.VehicleEntities");
            DropIndex("dbo.DriverTachographChartEntities", new[] { "VehicleEntityId" });
            DropColumn("dbo.DriverTachographChartEntities", "VehicleEntityId");
        }

        public override void Down()
        {
            AddColumn("dbo.DriverTachographChartEntities", "VehicleEntityId", c => c.Int(nullable: false));
            CreateIndex("dbo.DriverTachographChartEntities", "VehicleEntityId");
            AddForeignKey("dbo.DriverTachographChartEntities", "VehicleEntityId", "dbo.VehicleEntities", "VehicleEntityId");
        }

        string IMigrationMetadata.Id
        {
            get
            {
                return "201703041634331_TachographChart_aktualizacja";
            }
        }

        string IMigrationMetadata.Source
        {
            get
            {
                return null;
            }
        }

        string IMigrationMetadata.Target
        {
            get
            {
                return Resources.GetString("Target");
            }
        }
    }
}
