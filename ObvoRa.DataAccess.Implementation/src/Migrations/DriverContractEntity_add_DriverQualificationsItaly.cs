namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class DriverContractEntity_add_DriverQualificationsItaly : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            this.AddColumn("dbo.DriverContractEntities", "DriverQualificationsItaly", c => c.Int(nullable: false));
            this.AddColumn("dbo.DriverContractSnapshotEntities", "DriverQualificationsItaly", c => c.Int(nullable: false));

            this.Sql("Update dbo.DriverContractEntities Set DriverQualificationsItaly = 12");
            this.Sql("Update dbo.DriverContractSnapshotEntities Set DriverQualificationsItaly = 12");
        }
        
        public override void Down()
        {
            this.DropColumn("dbo.DriverContractSnapshotEntities", "DriverQualificationsItaly");
            this.DropColumn("dbo.DriverContractEntities", "DriverQualificationsItaly");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "201703130957402_DriverContractEntity_add_DriverQualificationsItaly"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly ResourceManager Resources = new ResourceManager(typeof(DriverContractEntity_add_DriverQualificationsItaly));
    }
}
