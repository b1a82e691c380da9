namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class MinimalCountryRateConfigurationAccomodationEntity_add_table : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(MinimalCountryRateConfigurationAccomodationEntity_add_table));
        
        string IMigrationMetadata.Id
        {
            get { return "201604251315404_MinimalCountryRateConfigurationAccomodationEntity_add_table"; }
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
