using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
 
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class TimesheetPart_add_driver : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetPartEntities", "DriverEntityId", c => c.Int());
            Sql("CREATE UNIQUE NONCLUSTERED INDEX IX_MonthFirstDay_Driver ON dbo.TimesheetPartEntities(MonthFirstDay, DriverEntityId) WHERE DriverEntityId IS NOT NULL");
        }
        
        public override void Down()
        {
            DropIndex("dbo.TimesheetPartEntities", "IX_MonthFirstDay_Driver");
            DropColumn("dbo.TimesheetPartEntities", "DriverEntityId");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201903201015244_TimesheetPart_add_driver"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return _Resources.GetString("Target"); }
        }
        
        private readonly ResourceManager _Resources = new ResourceManager(typeof(TimesheetPart_add_driver));
    }
}
