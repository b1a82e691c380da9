namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class ExportRecordEntity_add : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ExportRecordEntity_add));
        
        string IMigrationMetadata.Id
        {
            get { return "201711200711389_ExportRecordEntity_add"; }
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
