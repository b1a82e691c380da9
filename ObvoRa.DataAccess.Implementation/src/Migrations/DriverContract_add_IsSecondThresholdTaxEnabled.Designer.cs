namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class DriverContract_add_IsSecondThresholdTaxEnabled : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DriverContract_add_IsSecondThresholdTaxEnabled));
        
        string IMigrationMetadata.Id
        {
            get { return "202211241204036_DriverContract_add_IsSecondThresholdTaxEnabled"; }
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
