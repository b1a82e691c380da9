namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class TimesheetDaySettingsEntity_add_IsShortBreakAboveSchedule : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TimesheetDaySettingsEntity_add_IsShortBreakAboveSchedule));
        
        string IMigrationMetadata.Id
        {
            get { return "202311201506515_TimesheetDaySettingsEntity_add_IsShortBreakAboveSchedule"; }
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
