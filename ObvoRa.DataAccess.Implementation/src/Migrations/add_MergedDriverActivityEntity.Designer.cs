namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class add_MergedDriverActivityEntity : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(add_MergedDriverActivityEntity));
        
        string IMigrationMetadata.Id
        {
            get { return "201907081650389_add_MergedDriverActivityEntity"; }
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
