namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class ContractSnapshotEntity_add_IsAnnex : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ContractSnapshotEntity_add_IsAnnex));
        
        string IMigrationMetadata.Id
        {
            get { return "202010131354387_ContractSnapshotEntity_add_IsAnnex"; }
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
