using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class AddLogsToImportedFile : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddLogsToImportedFile));
        
        string IMigrationMetadata.Id
        {
            get { return "201912151804575_AddLogsToImportedFile"; }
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
            AddColumn("dbo.ImportedFileEntities", "Logs", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.ImportedFileEntities", "Logs");
        }
    }
}
