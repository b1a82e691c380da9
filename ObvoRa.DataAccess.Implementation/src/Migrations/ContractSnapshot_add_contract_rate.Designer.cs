namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class ContractSnapshot_add_contract_rate : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ContractSnapshot_add_contract_rate));
        
        string IMigrationMetadata.Id
        {
            get { return "201810150926062_ContractSnapshot_add_contract_rate"; }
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
