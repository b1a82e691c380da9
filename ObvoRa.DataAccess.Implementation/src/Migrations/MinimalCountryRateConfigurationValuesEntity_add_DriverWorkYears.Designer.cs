namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class MinimalCountryRateConfigurationValuesEntity_add_DriverWorkYears : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(MinimalCountryRateConfigurationValuesEntity_add_DriverWorkYears));
        
        string IMigrationMetadata.Id
        {
            get { return "201811261624586_MinimalCountryRateConfigurationValuesEntity_add_DriverWorkYears"; }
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
