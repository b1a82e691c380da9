namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class NettoComponents_NewFields : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(NettoComponents_NewFields));
        
        string IMigrationMetadata.Id
        {
            get { return "202210311145327_NettoComponents_NewFields"; }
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
