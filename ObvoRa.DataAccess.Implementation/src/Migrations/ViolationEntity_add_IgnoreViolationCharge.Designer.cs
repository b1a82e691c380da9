namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class ViolationEntity_add_IgnoreViolationCharge : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ViolationEntity_add_IgnoreViolationCharge));
        
        string IMigrationMetadata.Id
        {
            get { return "202008210917293_ViolationEntity_add_IgnoreViolationCharge"; }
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
