using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
 
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class DriverContractEntity_add_SkipAccommodationForMinimalAmount : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dbo.DriverContractEntities", "SkipAllowanceForMinimalAmount", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("dbo.DriverContractEntities", "SkipAccommodationForMinimalAmount", c => c.Boolean(nullable: false, defaultValue: false));
            Sql("Update dbo.DriverContractEntities Set SkipAllowanceForMinimalAmount = SkipAllowanceAndAccommodationForMinimalAmount, SkipAccommodationForMinimalAmount = SkipAllowanceAndAccommodationForMinimalAmount");
            DropColumn("dbo.DriverContractEntities", "SkipAllowanceAndAccommodationForMinimalAmount");
        }
        
        public override void Down()
        {
            AddColumn("dbo.DriverContractEntities", "SkipAllowanceAndAccommodationForMinimalAmount", c => c.Boolean(nullable: false, defaultValue: false));
            DropColumn("dbo.DriverContractEntities", "SkipAccommodationForMinimalAmount");
            DropColumn("dbo.DriverContractEntities", "SkipAllowanceForMinimalAmount");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201902221755443_DriverContractEntity_add_SkipAccommodationForMinimalAmount"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return _Resources.GetString("Target"); }
        }
        
        private readonly ResourceManager _Resources = new ResourceManager(typeof(DriverContractEntity_add_SkipAccommodationForMinimalAmount));
    }
}
