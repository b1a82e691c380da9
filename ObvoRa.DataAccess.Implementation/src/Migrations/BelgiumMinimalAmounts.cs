using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class BelgiumMinimalAmounts : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(BelgiumMinimalAmounts));

        string IMigrationMetadata.Id
        {
            get { return "201811032200358_BelgiumMinimalAmounts"; }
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
            AddColumn("dbo.DriverContractEntities", "DriverQualificationsBelgium", c => c.Int(nullable: false));
            AddColumn("dbo.DriverContractSnapshotEntities", "DriverQualificationsBelgium", c => c.Int(nullable: false));
            Sql("Update dbo.DriverContractEntities Set DriverQualificationsBelgium = 18");
            Sql("Update dbo.DriverContractSnapshotEntities Set DriverQualificationsBelgium = 18");
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverContractSnapshotEntities", "DriverQualificationsBelgium");
            DropColumn("dbo.DriverContractEntities", "DriverQualificationsBelgium");
        }
    }
}
