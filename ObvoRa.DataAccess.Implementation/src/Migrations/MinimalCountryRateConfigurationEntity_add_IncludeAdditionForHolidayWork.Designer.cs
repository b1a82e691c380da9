namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class MinimalCountryRateConfigurationEntity_add_IncludeAdditionForHolidayWork : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(MinimalCountryRateConfigurationEntity_add_IncludeAdditionForHolidayWork));
        
        string IMigrationMetadata.Id
        {
            get { return "201912031104409_MinimalCountryRateConfigurationEntity_add_IncludeAdditionForHolidayWork"; }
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
