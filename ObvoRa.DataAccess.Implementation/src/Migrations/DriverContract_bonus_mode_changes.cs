namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class DriverContract_bonus_mode_changes : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dbo.DriverContractEntities", "IsPpkEnabled", c => c.Boolean(nullable: false));
            AddColumn("dbo.DriverContractEntities", "PpkEmployee", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AddColumn("dbo.DriverContractEntities", "PpkEmployer", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.DriverContractEntities", "IncreasedTaxCosts", c => c.Int(nullable: false));
            Sql(@"Update dbo.DriverContractEntities Set PpkEmployee = 2.0, PpkEmployer = 1.5");
        }
        
        public override void Down()
        {
            AlterColumn("dbo.DriverContractEntities", "IncreasedTaxCosts", c => c.Boolean(nullable: false));
            DropColumn("dbo.DriverContractEntities", "PpkEmployer");
            DropColumn("dbo.DriverContractEntities", "PpkEmployee");
            DropColumn("dbo.DriverContractEntities", "IsPpkEnabled");
        }
        
        System.String System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "202204191210062_DriverContract_bonus_mode_changes"; }
        }
        
        System.String System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        System.String System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(DriverContract_bonus_mode_changes));
    }
}
