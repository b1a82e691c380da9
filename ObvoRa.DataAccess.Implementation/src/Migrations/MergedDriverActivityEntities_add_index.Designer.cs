namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class MergedDriverActivityEntities_add_index : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(MergedDriverActivityEntities_add_index));
        
        string IMigrationMetadata.Id
        {
            get { return "202004162006288_MergedDriverActivityEntities_add_index"; }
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
