namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class DriverContract_add_IsTaxOldVersionDisabled : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dbo.DriverContractEntities", "IsTaxOldVersionDisabled", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverContractEntities", "IsTaxOldVersionDisabled");
        }
        
        System.String System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "202205051249001_DriverContract_add_IsTaxOldVersionDisabled"; }
        }
        
        System.String System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        System.String System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(DriverContract_add_IsTaxOldVersionDisabled));
    }
}
