namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class TachographChartActivityEntity_add_table : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            this.DropForeignKey("dbo.UserModifiedDriverActivityEntities", "DriverTachographChartEntityId", "dbo.DriverTachographChartEntities");
            this.DropIndex("dbo.UserModifiedDriverActivityEntities", new[] { "DriverTachographChartEntityId" });
            this.CreateTable(
                "dbo.TachographChartActivityEntities",
                c => new
                    {
                        TachographChartActivityEntityId = c.Int(nullable: false, identity: true),
                        StartTime = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        EndTime = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        Type = c.Int(nullable: false),
                        FerryTrainCrossing = c.Boolean(nullable: false),
                        Crew = c.Boolean(nullable: false),
                        DriverEntityId = c.Int(nullable: false),
                        VehicleIdentificationEntityId = c.Int(),
                        DriverTachographChartEntityId = c.Long(),
                        InsertUTC = c.DateTime(precision: 7, storeType: "datetime2"),
                        UpdateUTC = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.TachographChartActivityEntityId)
                .ForeignKey("dbo.DriverEntities", t => t.DriverEntityId)
                .ForeignKey("dbo.DriverTachographChartEntities", t => t.DriverTachographChartEntityId)
                .ForeignKey("dbo.VehicleIdentificationEntities", t => t.VehicleIdentificationEntityId)
                .Index(t => t.StartTime)
                .Index(t => t.EndTime)
                .Index(t => t.DriverEntityId)
                .Index(t => t.VehicleIdentificationEntityId)
                .Index(t => t.DriverTachographChartEntityId);
            
            this.Sql(@"INSERT INTO TachographChartActivityEntities
	                   ([StartTime]
                      ,[EndTime]
                      ,[Type]
                      ,[FerryTrainCrossing]
                      ,[Crew]
                      ,[DriverEntityId]
                      ,[VehicleIdentificationEntityId]
                      ,[DriverTachographChartEntityId])
                SELECT [StartTime]
                      ,[EndTime]
                      ,[Type]
                      ,[FerryTrainCrossing]
                      ,[Crew]
                      ,[DriverEntityId]
                      ,[VehicleIdentificationEntityId]
                      ,[DriverTachographChartEntityId]
                FROM UserModifiedDriverActivityEntities Where Source = 3");

            this.Sql(@"Delete from UserModifiedDriverActivityEntities Where Source = 3");

            this.DropColumn("dbo.UserModifiedDriverActivityEntities", "DriverTachographChartEntityId");
        }
        
        public override void Down()
        {
            this.AddColumn("dbo.UserModifiedDriverActivityEntities", "DriverTachographChartEntityId", c => c.Long());
            this.DropForeignKey("dbo.TachographChartActivityEntities", "VehicleIdentificationEntityId", "dbo.VehicleIdentificationEntities");
            this.DropForeignKey("dbo.TachographChartActivityEntities", "DriverTachographChartEntityId", "dbo.DriverTachographChartEntities");
            this.DropForeignKey("dbo.TachographChartActivityEntities", "DriverEntityId", "dbo.DriverEntities");
            this.DropIndex("dbo.TachographChartActivityEntities", new[] { "DriverTachographChartEntityId" });
            this.DropIndex("dbo.TachographChartActivityEntities", new[] { "VehicleIdentificationEntityId" });
            this.DropIndex("dbo.TachographChartActivityEntities", new[] { "DriverEntityId" });
            this.DropIndex("dbo.TachographChartActivityEntities", new[] { "EndTime" });
            this.DropIndex("dbo.TachographChartActivityEntities", new[] { "StartTime" });
            this.DropTable("dbo.TachographChartActivityEntities");
            this.CreateIndex("dbo.UserModifiedDriverActivityEntities", "DriverTachographChartEntityId");
            this.AddForeignKey("dbo.UserModifiedDriverActivityEntities", "DriverTachographChartEntityId", "dbo.DriverTachographChartEntities", "DriverTachographChartEntityId");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201703070916033_TachographChartActivityEntity_add_table"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly ResourceManager Resources = new ResourceManager(typeof(TachographChartActivityEntity_add_table));
    }
}
