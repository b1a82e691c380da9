namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class MertedDriverActivityEntity_add_UserModifiedActivityId : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(MertedDriverActivityEntity_add_UserModifiedActivityId));
        
        string IMigrationMetadata.Id
        {
            get { return "202003241131456_MertedDriverActivityEntity_add_UserModifiedActivityId"; }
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
