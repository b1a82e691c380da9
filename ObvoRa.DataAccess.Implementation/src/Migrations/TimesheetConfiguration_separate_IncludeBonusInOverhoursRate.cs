namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class TimesheetConfiguration_separate_IncludeBonusInOverhoursRate : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TimesheetConfiguration_separate_IncludeBonusInOverhoursRate));
        
        string IMigrationMetadata.Id
        {
            get { return "202305081205036_TimesheetConfiguration_separate_IncludeBonusInOverhoursRate"; }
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
            AddColumn("dbo.TimesheetConfigurationEntities", "IncludeEuAdditionInOverhoursRate", c => c.Boolean(nullable: false));
            AddColumn("dbo.TimesheetConfigurationEntities", "IncludeEuWorkToPayInOverhoursRate", c => c.Boolean(nullable: false));
            Sql("Update dbo.TimesheetConfigurationEntities Set IncludeEuAdditionInOverhoursRate = IncludeBonusInOverhoursRate, IncludeEuWorkToPayInOverhoursRate = IncludeBonusInOverhoursRate");
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetConfigurationEntities", "IncludeEuWorkToPayInOverhoursRate");
            DropColumn("dbo.TimesheetConfigurationEntities", "IncludeEuAdditionInOverhoursRate");
        }
    }
}
