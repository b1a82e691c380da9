namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class DriverCardEntity_add_IsAttachedByUser : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DriverCardEntity_add_IsAttachedByUser));
        
        string IMigrationMetadata.Id
        {
            get { return "201805141422537_DriverCardEntity_add_IsAttachedByUser"; }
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
