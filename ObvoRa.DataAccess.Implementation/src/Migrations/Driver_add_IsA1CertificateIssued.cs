namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class Driver_add_IsA1CertificateIssued : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Driver_add_IsA1CertificateIssued));

        string IMigrationMetadata.Id
        {
            get { return "202111040933385_Driver_add_IsA1CertificateIssued"; }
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
            AddColumn("dbo.DriverEntities", "IsA1CertificateIssued", c => c.Boolean(nullable: true));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverEntities", "IsA1CertificateIssued");
        }
    }
}
