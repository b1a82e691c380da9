namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class add_NettoAmountComponent : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(add_NettoAmountComponent));
        
        string IMigrationMetadata.Id
        {
            get { return "202210200936258_add_NettoAmountComponent"; }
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
