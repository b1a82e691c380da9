namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class add_DriverLoadUnload_BorderCrossingRecords : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(add_DriverLoadUnload_BorderCrossingRecords));
        
        string IMigrationMetadata.Id
        {
            get { return "202402272311042_add_DriverLoadUnload_BorderCrossingRecords"; }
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
