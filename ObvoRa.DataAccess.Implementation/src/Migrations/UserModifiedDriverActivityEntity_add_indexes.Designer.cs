namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.0-30225")]
    public sealed partial class UserModifiedDriverActivityEntity_add_indexes : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(UserModifiedDriverActivityEntity_add_indexes));
        
        string IMigrationMetadata.Id
        {
            get { return "201603071542306_UserModifiedDriverActivityEntity_add_indexes"; }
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
