namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class TimesheetConfigurationEntity_add_DontShiftScheduleFromEmptyDays : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TimesheetConfigurationEntity_add_DontShiftScheduleFromEmptyDays));
        
        string IMigrationMetadata.Id
        {
            get { return "201807040750370_TimesheetConfigurationEntity_add_DontShiftScheduleFromEmptyDays"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
