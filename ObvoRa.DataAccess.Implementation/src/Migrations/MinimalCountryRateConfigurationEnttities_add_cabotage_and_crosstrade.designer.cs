namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class MinimalCountryRateConfigurationEnttities_add_cabotage_and_crosstrade : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(MinimalCountryRateConfigurationEnttities_add_cabotage_and_crosstrade));
        
        string IMigrationMetadata.Id
        {
            get { return "202203221520465_MinimalCountryRateConfigurationEnttities_add_cabotage_and_crosstrade"; }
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
