namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class DriverContractEntity_add_SkipForeignMinimalAmountCalculation : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DriverContractEntity_add_SkipForeignMinimalAmountCalculation));
        
        string IMigrationMetadata.Id
        {
            get { return "201707201225362_DriverContractEntity_add_SkipForeignMinimalAmountCalculation"; }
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
