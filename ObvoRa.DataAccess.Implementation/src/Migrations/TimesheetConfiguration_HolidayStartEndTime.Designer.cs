using System.CodeDom.Compiler;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Builders;
using System.Data.Entity.Migrations.Infrastructure;
using System.Data.Entity.Migrations.Model;
using System.Resources;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.0-30225")]
    public sealed class TimesheetConfiguration_HolidayStartEndTime : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TimesheetConfiguration_HolidayStartEndTime));

        string IMigrationMetadata.Id
        {
            get { return "201511091140000_TimesheetConfiguration_HolidayStartEndTime"; }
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
            AddColumn("dbo.TimesheetConfigurationEntities", "HolidayStartTime", c => c.Time(nullable: false, precision: 7));
            AddColumn("dbo.TimesheetConfigurationEntities", "HolidayEndTime", c => c.Time(nullable: false, precision: 7));
            DropColumn("dbo.TimesheetEventEntities", "TimesheetParentEventEntityId");
        }
        
        public override void Down()
        {
            AddColumn("dbo.TimesheetEventEntities", "TimesheetParentEventEntityId", c => c.Int());
            DropColumn("dbo.TimesheetConfigurationEntities", "HolidayEndTime");
            DropColumn("dbo.TimesheetConfigurationEntities", "HolidayStartTime");
        }
    }
}
