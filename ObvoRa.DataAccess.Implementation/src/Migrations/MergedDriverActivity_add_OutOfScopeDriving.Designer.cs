namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class MergedDriverActivity_add_OutOfScopeDriving : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(MergedDriverActivity_add_OutOfScopeDriving));
        
        string IMigrationMetadata.Id
        {
            get { return "202005071125391_MergedDriverActivity_add_OutOfScopeDriving"; }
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
