namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class TripPartEntity_add_TripPartGenerationModes : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TripPartEntity_add_TripPartGenerationModes));
        
        string IMigrationMetadata.Id
        {
            get { return "202203011617250_TripPartEntity_add_TripPartGenerationModes"; }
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
