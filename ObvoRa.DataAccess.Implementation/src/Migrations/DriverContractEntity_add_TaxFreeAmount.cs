using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class DriverContractEntity_add_TaxFreeAmount : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dbo.DriverContractEntities", "TaxFreeAmount", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverContractEntities", "TaxFreeAmount");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202212291053519_DriverContractEntity_add_TaxFreeAmount"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(DriverContractEntity_add_TaxFreeAmount));
    }
}
