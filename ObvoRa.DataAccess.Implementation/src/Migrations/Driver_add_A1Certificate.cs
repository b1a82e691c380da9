namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class Driver_add_A1Certificate : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Driver_add_A1Certificate));

        string IMigrationMetadata.Id
        {
            get { return "202111031150544_Driver_add_A1Certificate"; }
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
            AddColumn("dbo.DriverEntities", "A1CertificateNumber", c => c.String());
            AddColumn("dbo.DriverEntities", "A1CertificateIssuerId", c => c.Int(nullable: false));
            Sql("Update DriverEntities Set A1CertificateIssuerId = (Select CountryDictionaryEntityId From CountryDictionaryEntities Where Homeland = 1)");
            CreateIndex("dbo.DriverEntities", "A1CertificateIssuerId");
            AddForeignKey("dbo.DriverEntities", "A1CertificateIssuerId", "dbo.CountryDictionaryEntities", "CountryDictionaryEntityId", cascadeDelete: false);
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.DriverEntities", "A1CertificateIssuerId", "dbo.CountryDictionaryEntities");
            DropIndex("dbo.DriverEntities", new[] { "A1CertificateIssuerId" });
            DropColumn("dbo.DriverEntities", "A1CertificateIssuerId");
            DropColumn("dbo.DriverEntities", "A1CertificateNumber");
        }
    }
}
