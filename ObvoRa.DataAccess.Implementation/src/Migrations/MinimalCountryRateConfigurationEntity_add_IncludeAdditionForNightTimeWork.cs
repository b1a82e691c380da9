using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class MinimalCountryRateConfigurationEntity_add_IncludeAdditionForNightTimeWork : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(MinimalCountryRateConfigurationEntity_add_IncludeAdditionForNightTimeWork));
        
        string IMigrationMetadata.Id
        {
            get { return "201911061201118_MinimalCountryRateConfigurationEntity_add_IncludeAdditionForNightTimeWork"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeAdditionForNightTimeWork", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeAdditionForNightTimeWork");
        }
    }
}
