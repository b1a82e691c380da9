namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class DriverContract_bonus_mode_changes_civil_law : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dbo.DriverContractEntities", "IncludeSickInsurance", c => c.Boolean(nullable: false));
            AddColumn("dbo.DriverContractEntities", "IncludeSocialInsurance", c => c.Boolean(nullable: false));
            AddColumn("dbo.DriverContractEntities", "CivilLawIncomeCosts", c => c.Int(nullable: false));
            Sql(@"Update dbo.DriverContractEntities Set IncludeSocialInsurance = 1");
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverContractEntities", "CivilLawIncomeCosts");
            DropColumn("dbo.DriverContractEntities", "IncludeSocialInsurance");
            DropColumn("dbo.DriverContractEntities", "IncludeSickInsurance");
        }
        
        System.String System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "202204201154094_DriverContract_bonus_mode_changes_civil_law"; }
        }
        
        System.String System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        System.String System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(DriverContract_bonus_mode_changes_civil_law));
    }
}
